// Stand-in for Stan's Assets Android Native package check (and its Singleton): no package is ever installed, so every check answers not installed.
using System;
using UnityEngine;

public class AN_PackageCheckResult
{
    public AN_PackageCheckResult(string packageName, bool isSucceeded)
    {
        this.packageName = packageName;
        IsSucceeded = isSucceeded;
    }

    public string packageName { get; }
    public bool IsSucceeded { get; }
}

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult = delegate { };

    public void CheckIsPackageInstalled(string packageName)
    {
        OnPackageCheckResult(new AN_PackageCheckResult(packageName, false));
    }
}

namespace SA.Common.Pattern
{
    // Stan's Assets' singleton: the scene's instance, else a new object carrying one, made when first asked for.
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<T>();
                    if (s_Instance == null)
                        s_Instance = new GameObject(typeof(T).FullName).AddComponent<T>();
                }
                return s_Instance;
            }
        }
    }
}
