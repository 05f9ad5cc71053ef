/// <summary>
/// Pet skins: each skin is its own skeleton data.
/// </summary>
public class Pets {
	public static void Setup(SkeletonAnimation anim, int skin) {
		anim.skeletonDataAsset = SpineData.Instance.dataPets[skin];
		anim.Initialize();
	}
}
