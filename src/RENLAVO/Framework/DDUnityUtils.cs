/*
 * Resolves a sprite's original texture size. Unpacked sprites report their texture's dimensions.
 * Packed sprites look up sizes recorded in a DDTexturesSizeInPack resource, which is loaded lazily
 * into a static dictionary the first time it is needed. Small extension classes expose that lookup
 * on Sprite and set a Button's label text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace RENLAVO {
public static class DDUnityUtil
{
	static DDTextureSize size1280x720 = new DDTextureSize(1280, 720);
	static DDTextureSize size720x1280 = new DDTextureSize(720, 1280);
	
	private static void checkAllSpriteSizeInPack() {
		// The table is built once; if the resource is missing, the dictionary stays empty and is
		// not reloaded.
		if (allSpriteSizeInPack != null)
			return;
		allSpriteSizeInPack = new Dictionary<Sprite, DDTexturesSizeInPack.SpriteWithSize>();

		var goTextureSizeWhenPack = DDResourcesDD.Load("DDTextureSizeInPack") as GameObject;
		if (goTextureSizeWhenPack) {
			var tsip = goTextureSizeWhenPack.GetComponent<DDTexturesSizeInPack>();
			if (tsip && tsip.mTexturesSizeInPack != null) {
				foreach (var item in tsip.mTexturesSizeInPack) {
					// Add throws on a duplicate sprite, so each sprite may appear only once in the
					// list.
					allSpriteSizeInPack.Add(item.mSprite, item);
				}
			}
		}
	}

	/// <summary>
	/// Read-only size pair; the two static instances are shared by every fallback result.
	/// </summary>
	public class DDTextureSize {
		public float width { get; private set; }
		public float height { get; private set; }
		public DDTextureSize(float w, float h) {
			width = w;
			height = h;
		}
	}

	public static DDTextureSize GetSpriteUnpackTexturSize(Sprite sp) {
		if (sp.packed) {
			checkAllSpriteSizeInPack();
			DDTexturesSizeInPack.SpriteWithSize sws;
			if (allSpriteSizeInPack.TryGetValue(sp, out sws)) {
				return new DDTextureSize(sws.textureWidth, sws.textureHeight);
			} else {
				// A packed sprite with no record falls back to a reference size in the current
				// orientation, e.g. 1280x720 when the screen is wider than tall.
				if (Screen.width > Screen.height) { 
					return size1280x720;
				} else {
					return size720x1280;
				}
			}
		} else {
            return new DDTextureSize(sp.texture.width, sp.texture.height);
		}
	}
	
	//保存所有Sprite和记录其尺寸的关系
	private static Dictionary<Sprite, DDTexturesSizeInPack.SpriteWithSize> allSpriteSizeInPack = null;
}

public static class __DDUGUIExtension
{
	public static void ddexSetButtonText(this UnityEngine.UI.Button button, string text)
	{
		// Sets the first Text found on the button or its active children, and throws if there is
		// none.
		button.GetComponentInChildren<UnityEngine.UI.Text>().text = text;
	}
}

public static class __DDSpriteOriginTextureExtension
{
	public static DDUnityUtil.DDTextureSize ddexOriginTextureSize(this Sprite sp)
	{
		return DDUnityUtil.GetSpriteUnpackTexturSize(sp);
	}
}

} // DD
