/*
 * Keeps a list of strings mirrored in PlayerPrefs under one key as a single separator-joined
 * string. The constructor loads it once, and Add, Remove and Clear each rewrite the whole stored
 * string straight away, so lookups and enumeration only use the in-memory list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PrefsStringList : IEnumerable
{
    string KEY;
    char SEPARATOR;
    List<string> content;

    public PrefsStringList(string KEY, char SEPARATOR)
    {
        this.KEY = KEY;
        this.SEPARATOR = SEPARATOR;
        content = new List<string>();
        ReadContent();
    }

    /// <summary>
    /// Duplicates are kept, and each call writes to PlayerPrefs.
    /// </summary>
    public void Add(string art)
    {
        content.Add(art);
        SaveToPrefs();
    }

    /// <summary>
    /// Only the first match is removed, and PlayerPrefs is written only when something was removed.
    /// </summary>
    public void Remove(string art)
    {
        if (content.Contains(art))
        {
            content.Remove(art);
            SaveToPrefs();
        }
    }

    public void Clear()
    {
        content.Clear();
        SaveToPrefs();
    }

    public bool Contains(string art)
    {
        return content.Contains(art);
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

    /// <summary>
    /// Throws for an index outside 0..Count-1, as List does.
    /// </summary>
    public string this[int index]
    {
        get
        {
            return content[index];
        }
    }

    private void ReadContent()
    {
        string joinedItems = PlayerPrefs.GetString(KEY, string.Empty);
        // A missing key reads as an empty string; if parsing throws, the list starts empty
        // instead.
        try
        {
            content = joinedItems.Split<string>(SEPARATOR);
        }
        catch (Exception e)
        {
            content = new List<string>();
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

    public string[] AsArray()
    {
        return content.ToArray();
    }
}
