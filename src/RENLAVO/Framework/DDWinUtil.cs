/*
 * Windows-only helpers that use P/Invoke into user32 and kernel32 to read modifier-key state and
 * the raw performance counter.
 */
using UnityEngine;

using System.Linq.Expressions;

using System.Runtime.InteropServices;

namespace RENLAVO {
public class DDWinUtil
{
	[DllImport("user32.dll", EntryPoint="GetKeyState", 
		CharSet = CharSet.Auto,
		CallingConvention=CallingConvention.StdCall)]
	protected static extern short GetKeyState(int vKey);
	/// <summary>
	/// Standard Windows virtual-key codes for Control and Shift.
	/// </summary>
	const int VK_CONTROL = 0x11;
	const int VK_SHIFT = 0x10;

	// 判断是否是按下控制键
	public static bool IsCtrlDown()
	{
		//得到按键值
		if (GetKeyState(VK_CONTROL) < 0)
		{
			// GetKeyState sets the high bit of its short result while the key is down, which makes
			// the value negative.
			return true;
		}
		return false;
	}

	public static bool IsShiftDown()
	{
		if (GetKeyState(VK_SHIFT) < 0)
		{
			return true;
		}
		return false;
	}
	
	[DllImport("kernel32.dll ", EntryPoint = "QueryPerformanceCounter")]
	private static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);

	public static long GetPerformanceCounter()  
	{
		// Returns raw counter ticks; turning them into time needs the counter frequency, which is
		// not read here.
		long count = 0;
		QueryPerformanceCounter(ref count);
		return count;
	}
}

} // DD
