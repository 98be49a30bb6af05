// An int kept in memory masked with a random key, so that a memory scanner does not find the saved value.
public class AntiHackInt
{
    private readonly int mask = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
    private int masked;

    public AntiHackInt()
    {
        p_value = 0;
    }

    public int p_value
    {
        get => masked ^ mask;
        set => masked = value ^ mask;
    }
}
