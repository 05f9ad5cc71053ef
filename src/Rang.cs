/// <summary>
/// Holds one rank entry: an icon id, a title and the XP needed to reach it.
/// </summary>
public class Rang
{
	public int idIcone;
	public string titre;
	public int xpRequired;

	public Rang(int idIcone, string titre, int xpRequired)
	{
		this.idIcone = idIcone;
		this.titre = titre;
		this.xpRequired = xpRequired;
	}
}
