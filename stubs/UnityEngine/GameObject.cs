// Stand-in for the Unity engine's GameObject: components, activity, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		private Transform mTransform;
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			mTransform = new Transform();
			Attach(mTransform);
			if (addToScene) AddToScene();
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (inScene) Engine.pending.Add(c);
		}

		/// <summary>Puts this object and its children in the scene; their components start next frame.</summary>
		internal void AddToScene()
		{
			inScene = true;
			Engine.objects.Add(this);
			foreach (Component c in components) Engine.pending.Add(c);
			foreach (Transform t in transform.children) t.gameObject.AddToScene();
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children) t.gameObject.MarkDestroyed();
		}

		/// <summary>
		/// Awake and OnEnable wait for the next frame here; Unity runs them inside AddComponent
		/// when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Notify(this, value);
		}

		static void Notify(GameObject go, bool on)
		{
			if (!go.active) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled) Engine.Call(b, on ? "OnEnable" : "OnDisable", null);
			}
			foreach (Transform t in go.transform.children.ToArray()) Notify(t.gameObject, on);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		/// <summary>An active object of the scene with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			// Matches by name only; Unity also accepts a slash-separated path.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.inScene && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>Calls the method of that name, public or not, on each component.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			// A message that no component has a method for is silently ignored here, whereas
			// Unity's default options log an error.
			foreach (Component c in components.ToArray())
				if (!c.destroyed) Engine.Call(c, methodName, value);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
	}
}
