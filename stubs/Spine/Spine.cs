// Stand-in for the Spine animation runtime: skeleton data, the animation state (current animation,
// queue, time) and the skeleton's bones and attachments. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataAsset
{
	public float scale = 1f;
	/// <summary>Animation lengths in seconds; an animation not listed lasts 1 s.</summary>
	public Dictionary<string, float> durations = new Dictionary<string, float>();
}

public class SkeletonAnimation : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	public Spine.AnimationState state;
	public Spine.Skeleton skeleton;

	public void Initialize()
	{
		state = new Spine.AnimationState(skeletonDataAsset);
		skeleton = new Spine.Skeleton();
	}

	public void Update()
	{
		if (state != null) state.Update(Time.deltaTime);
	}
}

namespace Spine
{
	public class Animation
	{
		public string Name;
		public float Duration;
	}

	public class AnimationState
	{
		private SkeletonDataAsset data;
		private Queue<Animation> queue = new Queue<Animation>();
		public Animation Animation;
		public float Time;

		public AnimationState(SkeletonDataAsset data) { this.data = data; }

		Animation Make(string name)
		{
			Animation a = new Animation();
			a.Name = name;
			a.Duration = data != null && data.durations.ContainsKey(name) ? data.durations[name] : 1f;
			return a;
		}

		public void SetAnimation(string name, bool loop)
		{
			queue.Clear();
			Animation = Make(name);
			Time = 0;
		}

		/// <summary>Queued until the current animation ends.</summary>
		public void AddAnimation(string name, bool loop)
		{
			if (Animation == null) SetAnimation(name, loop);
			else queue.Enqueue(Make(name));
		}

		public void Update(float dt)
		{
			Time += dt;
			if (Animation != null && queue.Count > 0 && Time >= Animation.Duration)
			{
				Animation = queue.Dequeue();
				Time = 0;
			}
		}
	}

	public class BoneData
	{
		public float Rotation;
	}

	public class Bone
	{
		public BoneData Data = new BoneData();
	}

	public class Skeleton
	{
		private Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
		/// <summary>The attachment shown in each slot.</summary>
		public Dictionary<string, string> attachments = new Dictionary<string, string>();

		public Bone FindBone(string name)
		{
			if (!bones.ContainsKey(name)) bones[name] = new Bone();
			return bones[name];
		}

		public void UpdateWorldTransform() { }

		public void SetAttachment(string slotName, string attachmentName) { attachments[slotName] = attachmentName; }
	}
}
