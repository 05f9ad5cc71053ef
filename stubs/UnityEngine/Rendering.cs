// Stand-in for the Unity engine's rendering types. Nothing is drawn: they hold what the game sets.
namespace UnityEngine
{
	public class Renderer : Behaviour
	{
	}

	public class MeshRenderer : Renderer
	{
		public Material sharedMaterial;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public int[] triangles;
		public Bounds bounds;

		public void RecalculateBounds()
		{
			if (vertices == null || vertices.Length == 0) return;
			bounds = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) bounds.Encapsulate(new Bounds(v, Vector3.zero));
		}

		public void Optimize() { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public void SetTexture(string property, Texture t)
		{
			// Only _MainTex is kept; Unity stores a texture under any property name.
			if (property == "_MainTex") mainTexture = t;
		}
	}

	/// <summary>Orthographic: orthographicSize world units from the centre to the top of the screen.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 1f;

		public Ray ScreenPointToRay(Vector3 p)
		{
			// The ray is orthographic even when orthographic is false; Unity would cast a
			// perspective ray then.
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 o = transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
			return new Ray(o, new Vector3(0, 0, 1));
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		/// <summary>A TextAsset from Resources/path.bytes or .txt in the program's folder, else null.</summary>
		public static Object Load(string path, System.Type type)
		{
			// Any type but TextAsset gives null here, where Unity would load an asset of that
			// type.
			if (type != typeof(TextAsset)) return null;
			foreach (string ext in new string[] { ".bytes", ".txt" })
			{
				string f = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ext);
				if (System.IO.File.Exists(f))
				{
					TextAsset a = new TextAsset();
					a.name = System.IO.Path.GetFileName(path);
					a.bytes = System.IO.File.ReadAllBytes(f);
					return a;
				}
			}
			return null;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.length = (float)lengthSamples / frequency;
			return c;
		}
	}

	/// <summary>The sound device's stand-in: Play writes the clip's name on its own line.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float endTime = -1f;

		public void Play()
		{
			if (clip == null) return;
			System.Console.WriteLine("♪ " + clip.name);
			endTime = Time.time + clip.length;
		}

		public void Stop() { endTime = -1f; }

		public bool isPlaying { get { return Time.time < endTime; } }
	}
}
