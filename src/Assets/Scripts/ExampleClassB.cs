/*
 * Sample serializable record with a bool, an int and a nested ExampleClassC, stored under the keys
 * "a", "b" and "c"; the nameof expressions produce the first two, so renaming those fields changes
 * the stored keys.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class ExampleClassB : PlayerDataSerializable
{
    private bool a;
    private int b = -1;
    private ExampleClassC c = new ExampleClassC();
    
    public ExampleClassB()
    {
    }
    
    public ExampleClassB(JSONNode node, string key) : base(node, key)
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

    public ExampleClassC C
    {
        get => c;
        set
        {
            c = value;
            OnDataChanged("c", C);
        }
    }

    protected override void InitWithDefaults()
    {
        a = false;
        b = 0;
        c = new ExampleClassC();
        // With int arguments, Random.Range returns 0 to 99; the assignment goes through C's B
        // setter, so the nested object reports the change.
        c.B = UnityEngine.Random.Range(0, 100);
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(nameof(a), a);
        AddToContainer(nameof(b), b);
        AddToContainer("c", c);
    }

    protected override void ReadCloudData()
    {
        a = Get(nameof(a), a);
        b = Get(nameof(b), b);
        c = Get("c", c);
    }
}
