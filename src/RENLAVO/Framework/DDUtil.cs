/*
 * Small general helpers: the project folder derived from the data path, a generic swap,
 * element-wise array comparison, hex formatting of byte arrays, and copying a struct's marshalled
 * layout into a byte array.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

namespace RENLAVO {
public static class DDProjectPath
{
	public static string projectPath {
		get {
			// Cuts the data path at its last '/', so ".../MyGame/Assets" becomes ".../MyGame".
			return Application.dataPath.Substring(0, Application.dataPath.LastIndexOf ('/'));
		}
	}
}

public static class DDUtil
{
	public static void Swap<T> (ref T a, ref T b)
	{
		T temp = a;
		a		= b;
		b		= temp;
	}
	
	public static int CompareArray比较字节数组<T> (T[] bt1, T[] bt2, int count = -1) where T: IComparable
	{
		int cnt1 = bt1.Length;
		int cnt2 = bt2.Length;
		// A non-negative count limits both arrays to their first count elements; the default -1
		// compares them whole.
		if (count >= 0) {
			cnt1 = Math.Min (cnt1, count);
			cnt2 = Math.Min (cnt2, count);
		}
		int cnt = Math.Min (cnt1, cnt2);
		for (int i = 0; i < cnt; i++) {
			T a = bt1 [i];
			T b = bt2 [i];
			int ret = a.CompareTo (b);
			if (ret != 0)
				return (ret);
		}
		// When the compared prefix is equal, the shorter array orders first: {1,2} vs {1,2,3}
		// gives -1, but with count 2 it gives 0.
		if (cnt1 == cnt2)
			return (0);
		if (cnt1 < cnt2)
			return (-1);
		return (1);	
	}
	
	public static string BytesToHexString(byte[] bytes)
	{
		// A null array gives the text "null"; an empty array gives "0x".
		if (bytes == null) {
			return "null";
		}
		string hexSet	= "0123456789ABCDEF";
		var sb = new System.Text.StringBuilder(bytes.Length * 2 + 2);
		sb.Append("0x");
		for (int i = 0, imax = bytes.Length; i < imax; ++i) {
			var bit = bytes[i];
			// Writes the high nibble, then the low nibble, in upper case, e.g. {0x1F, 0xA0} gives
			// "0x1FA0".
			sb.Append(hexSet[bit >> 4]);
			sb.Append(hexSet[bit & 0xF]);
		}
		return sb.ToString();
	}
	
	public static byte[] StructToBytes(object structObj, int size = 0)
	{
		// A size of 0 means the object's marshalled size is used.
		if (size == 0) {
			size	= System.Runtime.InteropServices.Marshal.SizeOf(structObj);
		}
		IntPtr buffer	= System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
		try {
			System.Runtime.InteropServices.Marshal.StructureToPtr(structObj, buffer, false);
			Byte[] bytes = new Byte[size];
			System.Runtime.InteropServices.Marshal.Copy(buffer, bytes, 0, size);
			return bytes;
		}
		catch (Exception e) {
			Debug.LogError("struct to bytes error:" + e);
			return null;
		}
		finally {
			System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
		}
	}
}

} // DD
