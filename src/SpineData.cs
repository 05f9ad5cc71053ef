using UnityEngine;

/// <summary>
/// The play scene's skeleton data, one asset per animated kind.
/// </summary>
public class SpineData : MonoBehaviour {
	public static SpineData Instance;

	public SkeletonDataAsset dataFireman;
	public SkeletonDataAsset dataEnnemi1;
	public SkeletonDataAsset dataEnnemi2;
	public SkeletonDataAsset dataEnnemi3;
	public SkeletonDataAsset dataEnnemi5;
	public SkeletonDataAsset dataEnnemi6;
	public SkeletonDataAsset dataProjectile;
	/// <summary>
	/// One per pet skin, indexed from 0.
	/// </summary>
	public SkeletonDataAsset[] dataPets;

	public void Awake() {
		Instance = this;
	}
}
