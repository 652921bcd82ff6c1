/*
 * Thin static wrappers over Unity's Debug console. Each public method joins its arguments with ",
 * " and sends the one resulting string to Debug.Log, LogError or LogWarning, so the numbered and
 * suffixed variants print the same format at their chosen severity. LogMethod instead reports the
 * name of the method that called it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLAVO {
    public class DDLog {

        /// <summary>
        /// Shared static table of TimePair values keyed by string; none of the shown methods read
        /// or write it.
        /// </summary>
        public static Dictionary<string, TimePair> myTimes = new Dictionary<string, TimePair>();

        public class TimePair {
            public float currentTime;
            public float lastTime;
        }

        /// <summary>
        /// string.Join calls ToString on each argument, so LogSlow("hp", 3) prints "hp, 3".
        /// </summary>
        public static void LogSlow(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }

        private static bool isDevelopmentBuild() {
            return true;
        }

        private static void myLog(string file, int line, string str, UnityEngine.Object obj = null) {
        }

        private static void myLogError(string file, int line, string str, UnityEngine.Object obj = null) {
        }

        private static void myLogWarning(string file, int line, string str, UnityEngine.Object obj = null) {
        }

        public static void Log(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }

        public static void LogError(params object[] args) {
            Debug.LogError(string.Join(", ", args));
        }

        public static void LogError1(params object[] args) {
            Debug.LogError(string.Join(", ", args));
        }

        public static void LogWarning(params object[] args) {
            Debug.LogWarning(string.Join(", ", args));
        }

        /// <summary>
        /// StackFrame(1) skips LogMethod's own frame, so the printed name is the caller's. A
        /// non-null msg is appended after ", ".
        /// </summary>
        public static void LogMethod(object msg = null) {
            Debug.Log(new System.Diagnostics.StackFrame(1).GetMethod().Name + (msg == null ? "" : ", " + msg));
        }

        public static void Log0(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }

        public static void Log1(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }

        public static void Log2(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }

        public static void Log3(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }

        public static void Log4(params object[] args) {
            Debug.Log(string.Join(", ", args));
        }
    }
}
