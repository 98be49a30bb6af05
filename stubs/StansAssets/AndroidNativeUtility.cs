// Stand-in for Stan's Assets Android Native package check: no package is ever installed, so every check answers not installed.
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

public class AndroidNativeUtility : MonoBehaviour
{
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult = delegate { };

    public void CheckIsPackageInstalled(string packageName)
    {
        OnPackageCheckResult(new AN_PackageCheckResult(packageName, false));
    }
}

namespace SA.Common.Pattern
{
    // The namespace is only imported by the game; a namespace needs a type to exist.
    internal static class Placeholder
    {
    }
}
