/*
 * Supplies debug assertions that, when a check fails, break into the debugger, copy a message to
 * the clipboard, show it in a message box and log it. Every public method has
 * [Conditional("DEBUG")], so calls to it, arguments included, are removed from builds without
 * DEBUG. Break does the shared work for all of them and limits how often the message box appears.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using UnityEngine;
namespace RENLAVO
{
	public class DDAssert
	{
        /// <summary>
        /// Rendered frame of the last message box; -1 means none has been shown yet.
        /// </summary>
        private static int sLastFrame = -1;
        public static string GetStackTraceModelName()
        {
            // Returns a fixed text, so the copied message never holds a real stack trace.
            return "堆栈空";
        }
        static void Break(string msg = null)
        {
            DDDebug.BreakVCSharp();
            // A null message becomes the default "出错了" text.
            if (msg == null) msg = "出错了";
            string stackTrace_ModelName = GetStackTraceModelName();
            stackTrace_ModelName = msg + "，DDAssert 堆栈信息已复制: " + "\n" + stackTrace_ModelName;
            // The clipboard is set on every failure, even when the message box below is skipped.
            Clipboard.SetText(stackTrace_ModelName);
            // A box appears only if none has been shown or at least two frames have rendered since
            // the last one. For example, after a box at frame 10, failures at frame 11 get no box
            // but one at frame 12 does.
            if (sLastFrame == -1 || sLastFrame + 2 <= Time.renderedFrameCount)
            {
                sLastFrame = Time.renderedFrameCount;
                DDMsg.msgBox(stackTrace_ModelName);
            }
        }
        [Conditional("DEBUG")]
		public static void IsTrue(bool b, UnityEngine.Object go = null)
		{
			if (!b)
            {
                Break("出错了");
                // The Unity object, when given and not destroyed, is passed to the log so the
                // entry can point at it.
                if (go) DDLog.Log1("出错了", go);
                else DDLog.Log1("出错了");
            }
		}
        [Conditional("DEBUG")]
        public static void IsTrue(bool b, string msg, UnityEngine.Object go = null)
        {
            if (!b)
            {
                Break(msg);
                if (go) DDLog.Log1("出错了", msg, go);
                else DDLog.Log1("出错了", msg);
            }
        }
        [Conditional("DEBUG")]
        public static void IsFalse(bool b, UnityEngine.Object go = null)
        {
            if (b)
            {
                Break("出错了");
                if (go) DDLog.Log1("出错了", go);
                else DDLog.Log1("出错了");
            }
        }
        [Conditional("DEBUG")]
        public static void IsFalse(bool b, string msg, UnityEngine.Object go = null)
        {
            if (b)
            {
                Break(msg);
                // Unlike the IsTrue overload, this one joins the default text and msg into one
                // string before logging.
                if (go) DDLog.Log1("出错了, " + msg, go);
                else DDLog.Log1("出错了, " + msg);
            }
        }
        [Conditional("DEBUG")]
        public static void IsNotNull(object obj, UnityEngine.Object go = null)
        {
            if (obj == null)
            {
                Break("出错了");
                if (go) DDLog.Log1("出错了", go);
                else DDLog.Log1("出错了");
            }
        }
        [Conditional("DEBUG")]
        public static void IsNotNull(object obj, string msg, UnityEngine.Object go = null)
        {
            if (obj == null)
            {
                Break(msg);
                if (go) DDLog.Log1("出错了, " + msg, go);
                else DDLog.Log1("出错了, " + msg);
            }
        }
        [Conditional("DEBUG")]
        public static void IsNull(object obj, UnityEngine.Object go = null)
        {
            if (obj != null)
            {
                Break("出错了");
                if (go) DDLog.Log1("出错了", go);
                else DDLog.Log1("出错了");
            }
        }
        [Conditional("DEBUG")]
        public static void IsNull(object obj, string msg, UnityEngine.Object go = null)
        {
            if (obj != null)
            {
                Break(msg);
                if (go) DDLog.Log1("出错了, " + msg, go);
                else DDLog.Log1("出错了, " + msg);
            }
        }
	}
}
