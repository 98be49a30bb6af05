// A string kept in memory masked with a random key, so that a memory scanner does not find the saved value.
public class AntiHackString
{
    private readonly char mask = (char)UnityEngine.Random.Range(1, char.MaxValue);
    private string masked;

    public AntiHackString()
    {
        p_value = string.Empty;
    }

    public string p_value
    {
        get => Mask(masked);
        set => masked = Mask(value);
    }

    private string Mask(string s)
    {
        if (s == null)
            return null;
        var chars = s.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ mask);
        return new string(chars);
    }
}
