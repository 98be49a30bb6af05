/*
 * Accepts keys longer than three characters; a null key throws.
 */
using UnityEngine;

public class PlayerDataKeyValidator
{
    public bool IsValid(string key)
    {
        return key.Length > 3;
    }
}
