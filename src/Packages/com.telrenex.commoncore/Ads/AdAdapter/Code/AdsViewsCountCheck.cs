namespace JalvoVio
{
    // Counts the ads shown since the ads were set up; AdAdapter restarts the count when it sets up its provider.
    public static class AdsViewsCountCheck
    {
        private static int s_viewsCount;

        public static void Restart()
        {
            s_viewsCount = 0;
        }
    }
}
