/*
 * Finds transforms by name inside a hierarchy or a scene. A name without '/' is matched against
 * the start transform and then its descendants, depth-first. A name with '/' is a path whose
 * segments must match a parent-child chain starting at the start transform or any descendant, with
 * '..' stepping up to a parent. Wrapper overloads return the hit's GameObject or a component, the
 * Scene overloads search each root object in turn, and every lookup returns null when nothing
 * matches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;
using System.Linq.Expressions;


namespace RENLAVO {
public static class DDTransform
{
	private static Transform __ddexFindFullPathDescendant(Transform t, string[] names, int idx)
	{
		// Running past the last segment is a miss; a match returns as soon as the last segment's
		// node is reached.
		if (idx >= names.Length)
			return (null);
		
		// '..' consumes one segment and continues the match at the parent, failing at a root.
		if (names[idx] == "..")
		{
			if (t.parent)
				return __ddexFindFullPathDescendant(t.parent, names, idx + 1);			
			else
				return (null);
		}
		
		if (t.name == names[idx])
		{
			if (idx + 1 == names.Length)
				return (t);
			
			// Tries each child against the next segment and returns the first full match in child
			// order.
			foreach (Transform child in t)
			{
				var ret = __ddexFindFullPathDescendant(child, names, idx + 1);
				if (ret)
					return (ret);
			}
		}
		
		return (null);
	}
	
	private static Transform ddexFindFullPathDescendant(Transform t, string[] names)
	{
		// Tries the path anchored at t first, then at every descendant. For example,
		// "Panel/Button" finds the first Panel in the subtree that has a direct child named
		// Button.
		var ret = __ddexFindFullPathDescendant(t, names, 0);
		if (ret)
			return ret;
		foreach (Transform child in t)
		{
			ret = ddexFindFullPathDescendant(child, names);
			if (ret)
				return ret;
		}
		return null;
	}
	
	private static Transform __ddexFindFullPathDescendant(Transform t, string name)
	{
		string[] names;
		// Dropping a leading '/' does not anchor the path to a root, so "/A/B" and "A/B" search
		// alike.
		if (name.StartsWith("/"))
		{
			names = name.Substring(1).Split('/');
		}
		else
		{
			names = name.Split('/');
		}
		return ddexFindFullPathDescendant(t, names);
	}
	
	private static Transform __ddexFindSinglePathDescendant(Transform t, string name)
	{
		// Pre-order: a match deep under an earlier child wins over a shallower match under a later
		// child.
		foreach (Transform child in t)
		{
			if (child.name == name)
				return child;
			
			var ret = __ddexFindSinglePathDescendant(child, name);
			if (ret)
				return ret;
		}
		return null;
	}
	
	public static Transform ddexFindDescendant(this Transform t, string name)
	{
		// Any '/' switches to path matching, so a single name containing '/' cannot be looked up
		// as a plain name.
		if (name.IndexOf('/') >= 0)
			return __ddexFindFullPathDescendant(t, name);
		else if (t.name == name)
			return t;
		else
			return __ddexFindSinglePathDescendant(t, name);
	}
	
	public static GameObject ddexFindDescendantGO(this Transform t, string name)
	{
		var ret = ddexFindDescendant(t, name);
		if (ret)
			return ret.gameObject;
		return null;
	}
	
	public static T ddexFindDescendant<T>(this Transform t, string name) where T : class
	{
		var ret = ddexFindDescendant(t, name);
		if (ret)
			return (ret.GetComponent<T>());
		return (null);
	}
	
	
	public static Transform ddexFindDescendant(this Scene s, string name)
	{
        var goes = s.GetRootGameObjects();
        // Roots are searched in GetRootGameObjects order, and the first hit wins.
        for (int i = 0; i < goes.Length; i++)
        {
            var ret = ddexFindDescendant(goes[i].transform, name);
            if (ret)
                return ret;
        }
        return null;
    }
	
	public static GameObject ddexFindDescendantGO(this Scene s, string name)
	{
		var ret = ddexFindDescendant(s, name);
		if (ret)
			return ret.gameObject;
		return null;
	}
	
	public static T ddexFindDescendant<T>(this Scene s, string name) where T : class
	{
		var ret = ddexFindDescendant(s, name);
		if (ret)
			return (ret.GetComponent<T>());
		return (null);
	}
}

} // DD
