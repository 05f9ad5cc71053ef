using UnityEngine;

/// <summary>
/// Small math helpers shared by the scripts.
/// </summary>
public static class Common {
	/// <summary>
	/// Absolute value truncated to an int, so 44.9 gives 44.
	/// </summary>
	public static int Absi(float v) {
		return (int)Mathf.Abs(v);
	}

	public static float clipf(float v, float min, float max) {
		if (v < min) return min;
		if (v > max) return max;
		return v;
	}

	public static float lerpLinear(float a, float b, float t) {
		return a + (b - a) * t;
	}

	/// <summary>
	/// The nearest multiple of step: RoundTo(74, 50) gives 50, RoundTo(76, 50) gives 100.
	/// </summary>
	public static float RoundTo(float v, float step) {
		return Mathf.Round(v / step) * step;
	}

	public static bool ApproximatelyEquals(float a, float b) {
		return Mathf.Abs(a - b) < 0.0001f;
	}

	/// <summary>
	/// A new child object of parent, at localPosition, holding a new T.
	/// </summary>
	public static T New<T>(this MonoBehaviour owner, string name, Transform parent, Vector3 localPosition) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = localPosition;
		return go.AddComponent<T>();
	}
}
