namespace UnityEngine
{
	/// <summary>
	/// One sound effect, played through an AudioSource made on first use (again after a scene
	/// change). The clip is a blank one named after the resource.
	/// </summary>
	public class Sound
	{
		private string name;
		private AudioSource source;

		public Sound(string name)
		{
			this.name = name;
		}

		private AudioSource getSource()
		{
			if (source == null)
			{
				source = new GameObject(name).AddComponent<AudioSource>();
				source.clip = AudioClip.Create(name, 44100, 1, 44100, false);
			}
			return source;
		}

		public void Play()
		{
			getSource().Play();
		}

		public void Stop()
		{
			if (source != null) source.Stop();
		}

		public bool isPlaying
		{
			get { return source != null && source.isPlaying; }
		}
	}
}
