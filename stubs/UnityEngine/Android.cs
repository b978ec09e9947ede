// Stand-in for the Android side (the game's Java class cn.ht.tools.GameJni and the Unity
// activity): every call prints "[android] <class>.<method>(<args>)".
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string mClassName;

        internal AndroidJavaObject(string className)
        {
            mClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        protected void Print(string methodName, object[] args)
        {
            Console.WriteLine("[android] " + mClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        /// <summary>
        /// A static field holding a Java object, whose calls print the same way.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(mClassName + "." + fieldName);
        }
    }
}
