/// <summary>
/// Pairs an arbitrary object with a string holding its serialized form.
/// </summary>
public class StringAndObjectPair
{
    public object target;
    public string serialized;

    public StringAndObjectPair(object target, string serialized)
    {
        this.target = target;
        this.serialized = serialized;
    }
}
