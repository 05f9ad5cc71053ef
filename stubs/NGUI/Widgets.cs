// Stand-in for the NGUI widget kit: widgets, atlases, fonts, anchors, key navigation and the UI
// camera's selection. Nothing is drawn; a widget's size is its localScale.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}

public class UIAtlas
{
	public class Sprite
	{
		public string name;
		public Rect inner;
	}

	public Texture texture;
	public Material spriteMaterial;
	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UIFont
{
	public string name;
	public UIFont replacement;
}

public class UIButtonKeys : MonoBehaviour
{
	public bool startsSelected;
	public UIButtonKeys selectOnClick;
	public UIButtonKeys selectOnUp;
	public UIButtonKeys selectOnDown;
	public UIButtonKeys selectOnLeft;
	public UIButtonKeys selectOnRight;
}

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj);
	}
}

public static class NGUITools
{
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
}

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Only moves the transform; NGUI's also shifts the panel's clip range by the opposite offset
	/// and updates scroll bars.
	/// </summary>
	public void MoveRelative(Vector3 relative) { transform.localPosition = transform.localPosition + relative; }
}

public static class NGUIMath
{
	/// <summary>The bounds of the widgets under t (t's own included), in t's space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		Add(t, t, Vector3.zero, Vector3.one, ref b, ref any);
		return b;
	}

	static void Add(Transform root, Transform t, Vector3 pos, Vector3 scale, ref Bounds b, ref bool any)
	{
		if (t.GetComponent<UIWidget>() != null)
		{
			// A widget is a box centered on its position and sized by its scale; NGUI uses the
			// widget's size, pivot and rotation.
			Bounds w = new Bounds(pos, Vector3.Scale(scale, t.localScale));
			if (any) b.Encapsulate(w); else b = w;
			any = true;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			Vector3 s = t == root ? Vector3.one : Vector3.Scale(scale, t.localScale);
			Add(root, c, pos + Vector3.Scale(s, c.localPosition), s, ref b, ref any);
		}
	}
}
