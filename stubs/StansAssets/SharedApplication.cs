// Stand-in for Stan's Assets iOS Native SharedApplication: no other app is installed, so no URL can be opened.
namespace SA.IOSNative.System
{
    public static class SharedApplication
    {
        public static bool CheckUrl(string url) { return false; }
    }
}
