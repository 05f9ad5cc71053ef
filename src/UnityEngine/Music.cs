namespace UnityEngine
{
	/// <summary>
	/// A music track, known by the name of its resource.
	/// </summary>
	public class Music
	{
		public readonly string name;

		public Music(string name)
		{
			this.name = name;
		}
	}
}
