/*
 * RectTransform extensions for reading the rect size and setting the size or the local position.
 */
using UnityEngine;

namespace RENLAVO {
public static class DDRectTransformExtension
{
	public static Vector2 ddexGetSize(this RectTransform rectTransform)
	{
		return rectTransform.rect.size;
	}

	public static float ddexGetWidth(this RectTransform rectTransform)
	{
		return rectTransform.rect.width;
	}

	public static float ddexGetHeight(this RectTransform rectTransform)
	{
		return rectTransform.rect.height;
	}

	// 按轴心保持不动改变大小（锚点拉伸时也适用）
	public static void ddexSetSize(this RectTransform rectTransform, Vector2 size)
	{
		Vector2 deltaSize = size - rectTransform.rect.size;
		Vector2 pivot = rectTransform.pivot;
		// The size change is split around the pivot. With pivot (0.5, 0.5), growing the width by
		// 100 moves offsetMin.x by -50 and offsetMax.x by +50. With pivot (0, 0), all of the
		// change goes to offsetMax.
		rectTransform.offsetMin = rectTransform.offsetMin - new Vector2(deltaSize.x * pivot.x, deltaSize.y * pivot.y);
		rectTransform.offsetMax = rectTransform.offsetMax + new Vector2(deltaSize.x * (1f - pivot.x), deltaSize.y * (1f - pivot.y));
	}

	// 轴心在父对象中的位置（相对父轴心）
	public static void ddexSetPositionOfPivot设置位置(this RectTransform rectTransform, Vector2 position)
	{
		// The current z is kept.
		rectTransform.localPosition = new Vector3(position.x, position.y, rectTransform.localPosition.z);
	}
}
}
