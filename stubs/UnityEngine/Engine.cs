// Stand-in for the Unity engine's player loop (host-only): the scene's objects, the frame
// (Awake, OnEnable, Start, Update, physics, end-of-frame Destroy) and the scenes the host registers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> pending = new List<Component>();
		internal static List<Object> toDestroy = new List<Object>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string sceneToLoad;

		/// <summary>The scene that was built last.</summary>
		public static string SceneName { get; private set; }

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		/// <summary>Drops every object and builds the scene registered under that name.</summary>
		public static void LoadScene(string scene)
		{
			foreach (GameObject go in objects) go.MarkDestroyed();
			objects.Clear();
			pending.Clear();
			toDestroy.Clear();
			Physics.Reset();
			SceneName = scene;
			scenes[scene]();
		}

		/// <summary>Takes a host-built object out of the scene, to serve as a prefab template.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			pending.RemoveAll(c => c.go == go);
			foreach (Transform t in go.transform.children.ToArray()) Prefab(t.gameObject);
			return go;
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			StartPending();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (c.destroyed || !c.started || (b != null && !b.enabled) || !go.activeInHierarchy) continue;
					Call(c, "Update", null);
				}
			}
			Physics.Step(dt);
			foreach (Object o in toDestroy.ToArray()) Object.DestroyImmediate(o);
			toDestroy.Clear();
			objects.RemoveAll(o => o.destroyed);
			if (sceneToLoad != null)
			{
				string s = sceneToLoad;
				sceneToLoad = null;
				LoadScene(s);
			}
		}

		/// <summary>Awake, OnEnable, then Start for the components added since, until none is left.</summary>
		static void StartPending()
		{
			while (true)
			{
				List<Component> batch = pending.FindAll(c => !c.destroyed && c.go.activeInHierarchy);
				if (batch.Count == 0) return;
				HashSet<Component> set = new HashSet<Component>(batch);
				pending.RemoveAll(c => set.Contains(c) || c.destroyed);
				foreach (Component c in batch) { c.awoken = true; Call(c, "Awake", null); }
				foreach (Component c in batch)
				{
					Behaviour b = c as Behaviour;
					if (!c.destroyed && !toDestroy.Contains(c) && (b == null || b.enabled)) Call(c, "OnEnable", null);
				}
				foreach (Component c in batch)
				{
					if (c.destroyed || toDestroy.Contains(c)) continue;
					c.started = true;
					Call(c, "Start", null);
				}
			}
		}

		/// <summary>Calls the method of that name, public or not, with arg when it takes one.</summary>
		internal static void Call(Component c, string name, object arg)
		{
			Type type = c.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
					}
				}
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			/// <summary>At the end of the frame the scene's objects go and the registered scene is built.</summary>
			public static void LoadSceneAsync(string sceneName) { Engine.sceneToLoad = sceneName; }
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public RequireComponentAttribute(Type type) { }
	}
}
