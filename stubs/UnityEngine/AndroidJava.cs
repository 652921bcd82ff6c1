// Stand-in for UnityEngine (Unity engine): AndroidJavaClass/AndroidJavaObject. No Android here: calls are recorded and answer default values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaCall
    {
        public string ClassName;
        public string Method;
        public object[] Args;
    }

    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

        readonly string mClassName;

        public AndroidJavaObject(string className)
        {
            mClassName = className;
        }

        void Record(string aMethod, object[] aArgs)
        {
            Calls.Add(new AndroidJavaCall { ClassName = mClassName, Method = aMethod, Args = aArgs });
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        /// <summary>
        /// Records the call and returns default(T); Unity would invoke the Java method and return
        /// its result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T GetStatic<T>(string fieldName) { Record(fieldName, new object[0]); return default(T); }

        /// <summary>
        /// Empty here; Unity's releases the Java object reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public sealed class AndroidJavaException : Exception
    {
    }
}
