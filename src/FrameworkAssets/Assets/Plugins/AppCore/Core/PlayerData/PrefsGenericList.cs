/*
 * Generic form of a PlayerPrefs-backed list: items of T are stored under one key as one
 * separator-joined string, loaded once in the constructor and rewritten in full after each Add,
 * Remove or Clear. Two instances on the same key each hold their own copy, and whichever saves
 * last sets the stored value.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PrefsGenericList<T> : IEnumerable
{
    string KEY;
    char SEPARATOR;
    List<T> content;

    public PrefsGenericList(string KEY, char SEPARATOR)
    {
        this.KEY = KEY;
        this.SEPARATOR = SEPARATOR;
        content = new List<T>();
        ReadContent();
    }

    public void Add(T item)
    {
        content.Add(item);
        SaveToPrefs();
    }

    public void Remove(T item)
    {
        // Only the first equal item is removed, and nothing is saved when no item matches.
        if (content.Contains(item))
        {
            content.Remove(item);
            SaveToPrefs();
        }
    }

    public void Clear()
    {
        content.Clear();
        SaveToPrefs();
    }

    public bool Contains(T item)
    {
        return content.Contains(item);
    }

    public bool IsEmpty
    {
        get
        {
            return Count == 0;
        }
    }

    public int Count
    {
        get
        {
            return content.Count;
        }
    }

    public T this[int index]
    {
        get
        {
            return content[index];
        }
    }

    private void ReadContent()
    {
        string joinedItems = PlayerPrefs.GetString(KEY, string.Empty);
        // If the stored text cannot be parsed as T values, the exception is swallowed and the list
        // starts empty.
        try
        {
            content = joinedItems.Split<T>(SEPARATOR);
        }
        catch (Exception e)
        {
            content = new List<T>();
        }
    }

    private void SaveToPrefs()
    {
        string joinedItems = content.ToString(SEPARATOR);
        PlayerPrefs.SetString(KEY, joinedItems);
    }

    public IEnumerator GetEnumerator()
    {
        return content.GetEnumerator();
    }

    public T[] AsArray()
    {
        return content.ToArray();
    }
}
