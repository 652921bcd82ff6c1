/*
 * Converts single vector components to int with a C# cast, which truncates toward zero: 2.9 gives
 * 2 and -1.7 gives -1.
 */
using UnityEngine;

namespace RENLAVO {
public static class DDVector
{
	public static int ix(this Vector2 v) {
		return (int)(v.x);
	}
	public static int ix(this Vector3 v) {
		return (int)(v.x);
	}
	public static int ix(this Vector4 v) {
		return (int)(v.x);
	}

	public static int iy(this Vector2 v) {
		return (int)(v.y);
	}
	public static int iy(this Vector3 v) {
		return (int)(v.y);
	}
	public static int iy(this Vector4 v) {
		return (int)(v.y);
	}
	public static int iz(this Vector3 v) {
		return (int)(v.z);
	}
	public static int iz(this Vector4 v) {
		return (int)(v.z);
	}
	public static int iw(this Vector4 v) {
		return (int)(v.w);
	}
}

} // DD
