// Stand-in for Stan's Assets Android Native package check (and its Singleton): the apps installed on the device are
// listed in InstalledPackages.txt in the data folder, a package id a line; with no file nothing is installed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class AN_PackageCheckResult
{
    public AN_PackageCheckResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; }
}

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult = delegate { };

    public void CheckIsPackageInstalled(string packageName)
    {
        string list = Path.Combine(Application.persistentDataPath, "InstalledPackages.txt");
        bool installed = File.Exists(list) && File.ReadAllLines(list).Any(line => line.Trim() == packageName);
        OnPackageCheckResult(new AN_PackageCheckResult(installed));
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
