/*
 * Extension helpers on Transform. They cover single-axis setters for world and local position,
 * local rotation and local scale, child counting, filtering, activation and destruction, path and
 * sibling-index queries, name-structure comparison, and name- or layer-based work over
 * descendants. ddexGetActiveChildCount, ddexGetComponentsInFirstHierarchyChildren,
 * ddexSetActiveInChildren and ddexDestroyChildren touch only direct children.
 * ddexEqualsInHierarchy, ddexGetComponentInChildrenWithName and ddexSetChildrenLayer reach all
 * descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLAVO {
public static class DDTransformExtension
{
	public static int ddexGetActiveChildCount(this Transform transform)
	{
        // Counts direct children by their own activeSelf flag, so a child still counts while this
        // transform itself is inactive.
        var cnt = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                ++cnt;
            }
        }
        return cnt;
	}

	public static T[] ddexGetComponentsInFirstHierarchyChildren<T>(this Transform transform, bool includeInactive = true) where T : UnityEngine.Component
	{
		var ret = new List<T>();
		foreach (Transform child in transform)
		{
			// With includeInactive false, a child is skipped by its own activeSelf. Grandchildren
			// are never searched, and each child adds at most its first T.
			if (!includeInactive && (!child.gameObject.activeSelf)) 
			{
				continue;
			}
			T t = child.GetComponent<T>();
			if(t != null)
				ret.Add(t);
		}
		return ret.ToArray();
	}
	
	//位置
	public static void ddexSetX(this Transform transform, float x)
	{
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}
	
	public static void ddexSetY(this Transform transform, float y)
	{
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}
	
	public static void ddexSetZ(this Transform transform, float z)
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
	}
	
	/// <summary>
	/// Only x and y of the argument are used; the current world z is kept.
	/// </summary>
	public static void ddexSetXY(this Transform transform, Vector3 position)
	{
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}
	
	/// <summary>
	/// Keeps the current world y and takes x and z from the argument.
	/// </summary>
	public static void ddexSetXZ(this Transform transform, Vector3 position)
	{
		transform.position = new Vector3(position.x, transform.position.y, position.z);
	}
	
	//本地位置
	public static void ddexSetLocalX(this Transform transform, float x)
	{
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
	}
	
	public static void ddexSetLocalY(this Transform transform, float y)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
	
	public static void ddexSetLocalZ(this Transform transform, float z)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
	}

	public static void ddexSetLocalXY(this Transform transform, Vector3 position)
	{
		// Only x and y of the argument are used; the current local z is kept.
		transform.localPosition = new Vector3(position.x, position.y, transform.localPosition.z);
	}
	
	//本地偏移角度
	public static void ddexSetLocalAngleX(this Transform transform, float x)
	{
		// The other two angles are read back from localEulerAngles, which Unity derives from the
		// stored rotation. They may return as an equivalent but different value, such as -30 read
		// as 330.
		transform.localEulerAngles = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}
	
	public static void ddexSetLocalAngleY(this Transform transform, float y)
	{
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
	}
	
	public static void ddexSetLocalAngleZ(this Transform transform, float z)
	{
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
	}
	
	public static string ddexGetPath(this Transform transform)
	{
		// Builds the path from the root down with no leading '/', e.g. "Canvas/Panel/Button", a
		// form DDTransform.ddexFindDescendant accepts.
		string path = transform.name;
		while (transform.parent != null)
		{
			transform = transform.parent;
			path = transform.name + "/" + path;
		}
		return path;
	}
	
	public static int ddexIndexInParent(this Transform transform)
	{
		// A root has no index and gives -1; otherwise the parent's children are scanned in order,
		// so the result equals the sibling index.
		if (transform.parent == null)
			return -1;
		for (int i = 0; i < transform.parent.childCount; ++i)
		{
			if (transform.parent.GetChild(i) == transform)
			{
				return i;
			}
		}
		return -1;
	}
	
	public static void ddexSetActiveInChildren(this Transform transform, bool value)
	{
		// Only direct children are switched; their own children keep their activeSelf flags.
		for (int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).gameObject.SetActive(value);
		}
	}
	
	//本地缩放尺寸
	public static void ddexSetLocalScaleX(this Transform transform, float x)
	{
		transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
	}
	
	public static void ddexSetLocalScaleY(this Transform transform, float y)
	{
		transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
	}
	
	public static void ddexSetLocalScaleZ(this Transform transform, float z)
	{
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z);
	}
	
	public static bool ddexEqualsInHierarchy(this Transform transform, Transform other)
	{
		// Compares only child counts and child names, in order, recursing into each pair; the
		// roots' own names and all components are ignored. A(B,C) and X(B,C) are equal, while
		// A(B,C) and A(C,B) are not.
		if (transform.childCount != other.childCount)
			return (false);
		for (int i = 0; i < transform.childCount; ++i)
		{
			if (transform.GetChild(i).name != other.GetChild(i).name)
				return (false);
			if (!ddexEqualsInHierarchy(transform.GetChild(i), other.GetChild(i)))
				return (false);
		}
		return (true);
	}
	
	public static void ddexDestroyChildren(this Transform transform)
	{
		// Object.Destroy is deferred to the end of the frame, so childCount and the indexes stay
		// steady during the loop.
		for (int i = 0; i < transform.childCount; ++i)
		{
			UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
		}
	}
	
	// http://answers.unity3d.com/questions/1113637/how-to-find-a-specific-component-type-in-children.html
	public static T ddexGetComponentInChildrenWithName<T>(this Transform transform, string name) where T : Component
	{
		// GetComponentsInChildren includes this transform and by default skips inactive objects;
		// Array.Find returns the first name match in that order, or null.
		T[] tt = transform.GetComponentsInChildren<T>();
		return (Array.Find(tt, (item) => { return (item.name == name); } ));
	}
	
    public static void ddexSetChildrenLayer(this Transform transform, Transform transforms, LayerMask layer)
	{
		// Walks all descendants depth-first and sets each one's layer; this transform's own layer
		// is left unchanged.
		foreach(Transform anyTransform in transform)
		{
			anyTransform.gameObject.layer = layer;
			DDTransformExtension.ddexSetChildrenLayer(anyTransform, anyTransform, layer);
		}
	}
}

} // DD
