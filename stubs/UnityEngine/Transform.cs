// Stand-in for the Unity engine's Transform. Setting parent keeps localPosition; rotation is stored
// but moves no child.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		private Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
			set
			{
				if (mParent == null) { localPosition = value; return; }
				Vector3 s = mParent.lossyScale;
				Vector3 d = value - mParent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 eulerAngles
		{
			// World angles equal the local ones here; Unity's eulerAngles adds the parents'
			// rotations.
			get { return localEulerAngles; }
			set { localEulerAngles = value; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
	}
}
