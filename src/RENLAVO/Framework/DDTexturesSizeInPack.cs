/*
 * Inspector data pairing sprites with their texture sizes, which DDUnityUtil loads from resources
 * to size packed sprites.
 */
using UnityEngine;

namespace RENLAVO {
public class DDTexturesSizeInPack: MonoBehaviour
{
	[System.Serializable]
	public struct SpriteWithSize
	{
		public UnityEngine.Sprite	mSprite;
		public int					textureWidth;
		public int					textureHeight;
	}
	public SpriteWithSize[]			mTexturesSizeInPack;
}

} // DD
