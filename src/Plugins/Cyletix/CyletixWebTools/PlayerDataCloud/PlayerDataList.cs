/*
 * Keeps a typed list inside a player data node that can be serialized. Each change first
 * initializes the element if needed, then reports the entire list under the key "Data", and the
 * change handler writes the whole list back to the container. When loaded, the list is read from
 * cloud data, and elements that derive from PlayerDataSerializable are initialized one by one.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class PlayerDataList<T> : PlayerDataSerializable, IEnumerable<T>
{
    private List<T> data;

    public PlayerDataList()
    {

    }

    public PlayerDataList(JSONNode node, string key) : base(node, key)
    {
    } 

    public override JSONNode GetJSONNode()
    {
        // If the cached node is not a JSON array, an empty array is returned instead.
        var baseResult = cachedData.GetJSONNode();
        var array = baseResult.AsArray;
        if (array == null)
            array = new JSONArray();
        return array;
    }

    protected override void InitWithDefaults()
    {
        data = new List<T>();
    }

    protected override void GetDataToCloud()
    {
        this.AddListToContainer<T>(data);
    }

    protected override void ReadCloudData()
    { 
        data = this.GetList<T>(data);
        TryCastAndInitData();
    }

    /// <summary>
    /// Rewrites the full list whatever the child key is, so each change stores every element again.
    /// </summary>
    protected override void ManageChangedData<TT >(string childKey, TT target)
    {
        this.AddListToContainer<T>(data);
    }

    private void TryCastAndInitData()
    {
        var type = typeof(T);
        // The per-element initialization is skipped for plain element types.
        if (type.IsSubclassOf(typeof(PlayerDataSerializable)))
        {       
            foreach(var element in data)
            {
                this.CastAndInit<T>(element, "Data");
            }
        }
    }
 
    public int Count
    {
        get
        {
            return data.Count;
        }
    }

    public void Add(T newObject)
    {
        this.TryCastAndInit<T>(newObject, "Data");
        data.Add(newObject);
        this.OnDataChanged<List<T>>("Data", data);
    }

    public void Clear()
    {
        data.Clear();
        this.OnDataChanged<List<T>>("Data", data);
    }

    public void Remove(T toRemove)
    {
        // A change is reported even when the item was not in the list.
        data.Remove(toRemove);
        this.OnDataChanged<List<T>>("Data", data);
    }

    public void RemoveAt(int index)
    {
        // An index out of range throws before any change is reported.
        data.RemoveAt(index);
        this.OnDataChanged<List<T>>("Data", data);
    }

    public void Insert(int index, T obj)
    {
        this.TryCastAndInit<T>(obj, "Data");
        data.Insert(index, obj);
        this.OnDataChanged<List<T>>("Data", data);
    }

    public List<T> ToList()
    {
        // This returns a shallow copy, so changes to the returned list are not stored and do not
        // trigger change reports.
        return new List<T>(data);
    }

    public T this[int index]
    {
        get
        {
            return data[index];
        }
        set
        {
            this.TryCastAndInit<T>(value, "Data");
            data[index] = value;        
            this.OnDataChanged<List<T>>("Data", data);
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        // This uses the underlying List enumerator, so changing the list while enumerating it
        // throws.
        return data.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return data.GetEnumerator();
    }
   
}
