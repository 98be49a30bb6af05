// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: Java exists only on Android, so on the Linux player every use logs an error and returns the default value.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Fail("new");
        }

        public void Call(string methodName, params object[] args) { Fail(methodName); }
        public T Call<T>(string methodName, params object[] args) { Fail(methodName); return default; }
        public void CallStatic(string methodName, params object[] args) { Fail(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Fail(methodName); return default; }
        public T Get<T>(string fieldName) { Fail(fieldName); return default; }
        public T GetStatic<T>(string fieldName) { Fail(fieldName); return default; }
        public void Dispose() { }

        private void Fail(string member)
        {
            Debug.LogError("AndroidJavaObject " + m_ClassName + "." + member + ": Java is only available on Android");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
