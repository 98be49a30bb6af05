// Stand-in for UnityEngine.AndroidJavaObject: Java exists only on Android, so on the Linux player every use logs an error and returns the default value.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Fail("new");
        }

        public void Call(string methodName, params object[] args) { Fail(methodName); }

        private void Fail(string member)
        {
            Debug.LogError("AndroidJavaObject " + m_ClassName + "." + member + ": Java is only available on Android");
        }
    }
}
