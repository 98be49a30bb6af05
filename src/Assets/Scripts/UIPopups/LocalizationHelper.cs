// The languages the game ships, as I2 language codes ('_' written for '-'), English first: the settings screen cycles through them.
public static class LocalizationHelper
{
    public enum LanguageCode { en_GB, fr }
}
