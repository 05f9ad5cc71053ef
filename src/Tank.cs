/// <summary>
/// A water tank: refills Player1, and is taken only while Player1's tank is not full.
/// </summary>
public class Tank : Pickup {
	protected override bool take(Pompier p) {
		if (p.IsFullWater()) return false;
		p.refill(1);
		return true;
	}
}
