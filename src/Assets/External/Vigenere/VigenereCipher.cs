/*
 * Encode shifts each character by the key character at the same position (index modulo key
 * length), wrapping at 256. It then returns the result as Base64 of its UTF-8 bytes. Decode
 * reverses both steps. An empty key makes the modulo throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class VigenereCipher
{
    public static string Encode(string input, string key)
    {
        List<char> inputArray = new List<char>();
        for (int i = 0; i < input.Length; ++i)
        {
            char keyLetter = key[i % key.Length];
            // For example, 'A' (65) with key letter 'B' (66) gives 131.
            char newLetter = (char)((input[i] + keyLetter) % 256);
            inputArray.Add(newLetter);
        }

        return Convert.ToBase64String(new UTF8Encoding().GetBytes(inputArray.ToArray()));
    }

    public static string Decode(string input, string key)
    {
        input = new UTF8Encoding().GetString(Convert.FromBase64String(input));
        char keyLetter, newLetter;
        List<char> array = new List<char>();
        for (int i = 0; i < input.Length; ++i)
        {
            keyLetter = key[i % key.Length];
            // Adding 256 keeps the difference non-negative before the modulo, so 131 − 66 gives
            // back 65.
            newLetter = (char)((256 + input[i] - keyLetter) % 256);
            array.Add(newLetter);
        }

        return string.Join(string.Empty, array.Select(v => v.ToString()).ToArray());
    }
}
