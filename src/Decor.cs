using UnityEngine;

/// <summary>
/// A tile of the level: a sprite of the world's atlas, turned, flipped and offset as the record says.
/// </summary>
public class Decor : MonoBehaviour {
	public UISprite sprite;
	public int tagID;

	/// <summary>
	/// flipH and flipV are 0 or 180 degrees about y and x; z is the sprite's depth.
	/// </summary>
	public void SetData(int tileId, int angle, int flipH, int flipV, int ofsX, int ofsY, float z) {
		UIAtlas atlas = GameManager.getAtlas(VarsManager.Instance.worldToLoad);
		sprite.atlas = atlas;
		sprite.spriteName = atlas.spriteList[tileId].name;
		sprite.transform.localEulerAngles = new Vector3(flipV, flipH, angle);
		sprite.transform.localPosition = new Vector3(ofsX, ofsY, z);
	}
}
