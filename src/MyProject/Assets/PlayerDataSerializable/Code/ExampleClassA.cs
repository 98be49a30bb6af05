/*
 * ExampleClassA keeps six player-data fields whose setters report each change through
 * OnDataChanged under a short string key. It resets them with InitWithDefaults, writes them into a
 * cloud container with GetDataToCloud and reads them back with ReadCloudData, using the same keys
 * in both, so a renamed key must change in both places.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using SimpleJSON;

[Serializable]
public class ExampleClassA : PlayerDataSerializable
{
    private int b;
    private string c = "empty";
    private PlayerDataList<ExampleClassB> d;
    private string e = "empty";
    private PlayerDataList<int> f;
    private ExampleClassB g = new ExampleClassB();

    public ExampleClassA()
    {

    }
    public ExampleClassA(JSONNode node, string key) : base(node, key) { }

    public int B 
    { 
        get { return b; }
        set { b = value; OnDataChanged("b", b); }
    }
    public string C
    {
        get { return c; }
        // Passing this.C gives the same value as c, since the field is assigned first.
        set { c = value; OnDataChanged("c", this.C); }
    }
    public PlayerDataList<ExampleClassB> D
    {
        get { return d; }
        set { d = value; OnDataChanged("d", d); }
    }
    public string E 
    { 
        get { return e; }
        set { e = value; OnDataChanged("e", e); }
    }
    public PlayerDataList<int> F 
    {
        get { return f; }
        set { f = value; OnDataChanged("f", f); }
    }
    public ExampleClassB G 
    { 
        get { return g; }
        set { g = value; OnDataChanged("g", g); }
    }

    protected override void InitWithDefaults()
    {
        B = 0;
        C = "empty";
        E = "empty";
        // D's setter reports the list while it is still empty; the two Adds and element writes
        // after it don't pass through D's setter.
        D = new PlayerDataList<ExampleClassB>();
        D.Add(new ExampleClassB());
        D.Add(new ExampleClassB());
        D[0].B = 0;
        D[1].B = 1;
        F = new PlayerDataList<int>();
        G = new ExampleClassB();
    }

    protected override void GetDataToCloud()
    {
        AddToContainer("b", b);
        AddToContainer("c", c);
        AddToContainer("d", d);
        AddToContainer("e", e);
        AddToContainer("f", f);
        AddToContainer("g", g);
    }

    protected override void ReadCloudData()
    {
        // Reading assigns backing fields directly, bypassing the setters, so OnDataChanged is not
        // called from here.
        b = Get("b" , b);
        c = Get("c" , c);
        d = Get("d" , d);
        e = Get("e" , e);
        f = Get("f" , f);
        g = Get("g" , g);
    }
}
