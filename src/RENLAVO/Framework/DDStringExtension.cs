/*
 * Takes a substring by start (inclusive) and end (exclusive) index:
 * "abcdef".ddexSubstringTwoIndex(1, 4) is "bcd".
 */
using UnityEngine;

namespace RENLAVO {
public static class DDStringExtension {
	public static string ddexSubstringTwoIndex(this string str, int i1Include, int i2Exclude)
	{
		return str.Substring(i1Include, i2Exclude - i1Include);
	}
}

} // DD
