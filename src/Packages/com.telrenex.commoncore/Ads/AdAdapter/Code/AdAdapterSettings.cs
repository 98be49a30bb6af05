using System;

namespace JalvoVio
{
    // Which ads the build shows: the dummy implementation, or a demo build without interstitials.
    [Serializable]
    public class AdAdapterSettings
    {
        public enum AdsType
        {
            Dummy,
            Demo
        }

        public AdsType adsType;
    }
}
