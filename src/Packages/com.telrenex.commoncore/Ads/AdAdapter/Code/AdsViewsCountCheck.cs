namespace JalvoVio
{
    // The count of ads viewed since AdAdapter set up its provider; AdAdapter restarts it.
    public static class AdsViewsCountCheck
    {
        private static int s_viewsCount;

        public static void Restart()
        {
            s_viewsCount = 0;
        }
    }
}
