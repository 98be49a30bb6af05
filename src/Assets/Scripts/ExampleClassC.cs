/*
 * Minimal nested record used by ExampleClassB: a bool and an int stored under the keys "a" and
 * "b", with setters that report changes and defaults of false and 0.
 */
using SimpleJSON;
using UnityEngine;

public class ExampleClassC : PlayerDataSerializable
{
    private bool a;
    /// <summary>
    /// The -1 initializer is replaced by 0 whenever InitWithDefaults runs.
    /// </summary>
    private int b = -1;
    
    public ExampleClassC()
    {
    }
    
    public ExampleClassC(JSONNode node, string key) : base(node, key)
    {
    }

    public bool A
    {
        get => a;
        set
        {
            a = value;
            OnDataChanged(nameof(a), a);
        }
    }

    public int B
    {
        get => b;
        set
        {
            b = value;
            OnDataChanged(nameof(b), b);
        }
    }
    
    protected override void InitWithDefaults()
    {
        a = false;
        b = 0;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(nameof(a), a);
        AddToContainer(nameof(b), b);
    }

    protected override void ReadCloudData()
    {
        a = Get(nameof(a), a);
        b = Get(nameof(b), b);
    }
}
