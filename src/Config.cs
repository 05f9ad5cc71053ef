/// <summary>
/// Game tuning: the coins each enemy gives when beaten.
/// </summary>
public class Config {
	public static readonly Bonuses bonuses = new Bonuses();

	public class Bonuses {
		public int fire = 1;
		public int runner = 3;
		public int crawler = 3;
		public int bomber = 4;
		public int thrower = 5;
		public int spider = 5;
		public int bubble = 10;
		public int boss = 20;
	}
}
