// Stand-in for the LocalizationHelper the game uses with I2: the language codes the settings screen cycles through ('_' for '-'), English first.
namespace I2.Loc
{
    public static class LocalizationHelper
    {
        public enum LanguageCode { en_GB, fr, de, es, it, pt, ru, pl, tr, nl, ja, ko, zh }
    }
}
