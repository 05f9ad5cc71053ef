/// <summary>
/// A coin: Player1's touch adds its value to GameManager's coins.
/// </summary>
public class Coin : Pickup {
	protected override bool take(Pompier p) {
		GameManager.Instance.coins += value;
		return true;
	}
}
