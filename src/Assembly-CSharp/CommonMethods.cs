/*
 * Static helpers on a MonoBehaviour, which supplies the Destroy used by the list removers. They
 * cover device-id hashing, float-list and date parsing, URL and path joining, byte and Base64
 * conversions with BinaryFormatter round trips, alpha setters, screen-ratio maths, time-scale
 * changes and unscaled waiting, and random strings and nicknames. Most methods stand alone; the
 * SHA-1 helper feeds GetDeviceID, whose result is the one shared state, cached in deviceID on
 * first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class CommonMethods : MonoBehaviour
{
	static string deviceID;
	public static string GetUserID()
	{
		return DeviceIdentifier.generateDeviceUniqueIdentifier(false);

	}

	public static List<float> GetFloatList(string text, char separator)
	{
		// Entries that fail TryParse with the culture from CommonGetters are dropped, so a
		// non-numeric piece just shortens the list.
		try
		{
			string[] values = text.Split(separator);
			List<float> result = new List<float>();

			for (int i = 0; i < values.Length; i++)
			{
				float value = 0;
				if (float.TryParse(values[i], NumberStyles.Float | NumberStyles.AllowThousands, CommonGetters.IndependentCultureInfo, out value))
				{
					result.Add(value);
				}
			}

			return result;
		}
		catch (Exception)
		{
			Debug.LogError("Cannot parse float list");
			return new List<float>();
		}
	}

	public static string CombineUrl(string path, string pathToCombine)
	{
		// Whitespace and trailing slashes are trimmed from path only; "api/ " with "items" gives
		// "api/items".
		return path.Trim().TrimEnd('/') + "/" + pathToCombine;
	}

	public static byte[] GetBytes(string str)
	{
		// Copies the string's UTF-16 code units byte for byte, two bytes per char in the machine's
		// byte order; GetString reverses this.
		byte[] bytes = new byte[str.Length * sizeof(char)];
		Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}

	public static string GetString(byte[] bytes)
	{
		char[] chars = new char[Mathf.CeilToInt(bytes.Length / 2f)];
		Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}

	public static string RandomString(int length, bool numberIncluded = true)
	{
		string characters = "ABCDEFGHIJKLMNPQRSTUVWXYZ";
		string numbers = "123456789";

		if (numberIncluded)
		{
			characters += numbers;
		}

		System.Random random = new System.Random();
		return new string(Enumerable.Repeat(characters, length).Select(s => s[random.Next(s.Length)]).ToArray());
	}

	public static void ActivateObjectParent(MonoBehaviour _object, bool state)
	{
		_object.transform.parent.gameObject.SetActive(state);
	}

	public static bool IsParentActive(MonoBehaviour _object)
	{
		return _object.transform.parent.gameObject.activeInHierarchy;
	}

	public static string CombinePaths(params string[] paths)
	{
		// Needs at least one path, and Path.Combine drops earlier segments when a later one is
		// rooted.
		string result = paths[0];

		for (int i = 1; i < paths.Length; i++)
		{
			result = Path.Combine(result, paths[i]);
		}

		return result;
	}

	public static void AddArrayToList<T>(List<T> list, T[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(array[i]);
		}
	}

	public static Color GetColorWithAlpha(Color color, float alpha)
	{
		Color result = color;
		result.a = alpha;

		return result;
	}

	public static List<GameObject> FindChildrenWithTag(GameObject parent, string tag)
	{
		List<GameObject> list = new List<GameObject>();
		Transform[] childrenTransforms = parent.GetComponentsInChildren<Transform>();

		foreach (Transform child in childrenTransforms)
		{
			if (child.tag == tag)
			{
				list.Add(child.gameObject);
			}
		}

		return list;
	}

	public static List<GameObject> RemoveListWithDestroyObjects(List<GameObject> list)
	{
		if (list != null)
		{
			foreach (GameObject obj in list)
			{
				Destroy(obj);
			}

			list.Clear();
		}

		// Destroy takes effect at the end of the frame, while the list is cleared now; null is
		// always returned.
		return null;
	}

	public static List<T> MoveElement<T>(List<T> list, int fromIndex, int toIndex)
	{
		if (list != null)
		{
			T tmp = list[fromIndex];

			list.RemoveAt(fromIndex);

			// An index at or past the shortened count appends the element: [a,b,c] moving index 0
			// to 5 gives [b,c,a].
			if (list.Count <= toIndex)
			{
				list.Add(tmp);
			}
			else
			{
				list.Insert(toIndex, tmp);
			}

			return list;
		}

		return null;
	}

	public static void RemoveAndDestroy(List<GameObject> list, int index)
	{
		if (list != null)
		{
			if (list.Count > index)
			{
				Destroy(list[index]);
				list.RemoveAt(index);
			}
		}
	}

	public static void SetAlphaToSpriteRenderer(SpriteRenderer spriteRenderer, float alpha)
	{
		Color col = spriteRenderer.color;
		col.a = alpha;
		spriteRenderer.color = col;
	}

	public static void SetAlphaToMaterial(MeshRenderer meshRenderer, float alpha, string propName)
	{
		// renderer.material gives this renderer its own material instance, while the
		// sharedMaterial version below changes the asset for every renderer that uses it.
		Color col = meshRenderer.material.GetColor(propName);
		col.a = alpha;
		meshRenderer.material.SetColor(propName, col);
	}

	public static void SetAlphaToSharedMaterial(MeshRenderer meshRenderer, float alpha, string propName)
	{
		Color col = meshRenderer.sharedMaterial.GetColor(propName);
		col.a = alpha;
		meshRenderer.sharedMaterial.SetColor(propName, col);
	}

	public static void SetAlphaToImage(Image image, float alpha)
	{
		Color col = image.color;
		col.a = alpha;
		image.color = col;
	}

	public static void SetActiveArray(GameObject[] array, bool value)
	{
		foreach (GameObject obj in array)
		{
			obj.SetActive(value);
		}
	}

	public static float GetSignNotZero(float value)
	{
		// Values within 0.001 of zero count as zero; others give 1 or -1.
		if (Mathf.Abs(value) > 0.001f)
		{
			return Mathf.Sign(value);
		}
		else
		{
			return 0;
		}
	}

	public static float Round(float value, float precision)
	{
		// Rounds to the nearest multiple of precision: 3.14 with 0.5 becomes 6.28, then 6, then 3.
		float result = value / precision;
		result = Mathf.Round(result);
		result *= precision;

		return result;
	}

	public static bool IsPortrait()
	{
		return Screen.height > Screen.width;
	}

	public static bool Is2_1Ratio()
	{
		float ratio = (float)Screen.height / (float)Screen.width;
		bool test = Mathf.Approximately(ratio, 2);

		// True from a height twice the width upward, with Approximately catching float error at
		// exactly 2.
		return test || ratio > 2;
	}

	public static float GetRatioFactor()
	{
		float result = 0;

		float wantedRatioMin = 1;
		float wantedRatioMax = 1;

		// The height/width ratio maps linearly to 0 at 16:9 and 1 at 4:3 in the current
		// orientation: a 1080-wide, 1920-high portrait screen gives 0, and a 1024-wide, 768-high
		// landscape screen gives 1. Ratios outside that band give values outside 0 to 1.
		if (IsPortrait())
		{
			wantedRatioMin = 16f / 9f;
			wantedRatioMax = 4f / 3f;
		}
		else
		{
			wantedRatioMin = 9f / 16f;
			wantedRatioMax = 3f / 4f;
		}

		float screenHeight = Screen.height;
		float screenRatio = screenHeight / Screen.width;

		float diff = wantedRatioMin - wantedRatioMax;
		float diff2 = wantedRatioMin - screenRatio;

		result = diff2 / diff;

		return result;
	}

	public static int GetRandomSign()
	{
		float val = UnityEngine.Random.value;

		return (val > 0.5f) ? 1 : -1;
	}

	public static float OffsetFromNearestXMultiple(float X, float value)
	{
		// X 10 and value 27 give remainder 7, which is past half of X, so the distance to 30,
		// which is 3, is returned.
		float result = value % X;
		if (result > X / 2)
		{
			result = X - result;
		}

		return result;
	}

	public static IEnumerator WaitForUnscaledSeconds(float waitTime)
	{
		float t = 0;
		// Counts unscaled frame time as a fraction of waitTime, so the wait ignores Time.timeScale
		// and ends on the first frame after t passes 1. It must run as a coroutine.
		while (t <= 1.0f)
		{
			t += Time.unscaledDeltaTime / waitTime;
			yield return 0;
		}
	}

	public static void SetTimeScaleSmoothed(float value)
	{
		Time.timeScale = value;
		// The physics step scales with the time scale from a base of 0.02 seconds, so 0.5 gives
		// 0.01 and the number of fixed updates per scaled second stays the same.
		Time.fixedDeltaTime = 0.02f * value;
	}

	public static bool IsFirstVersionHigherThanSecond(string first, string second)
	{
		// System.Version compares each part numerically, so "1.2.10" beats "1.2.9"; equal versions
		// give false and malformed text throws.
		Version myVersion = new Version(first);
		Version myVersion2 = new Version(second);

		int versionComparison = myVersion.CompareTo(myVersion2);

		if (versionComparison > 0)
		{
			return true;
		}

		return false;
	}

	public static string GetRandomNickname()
	{
		string[] firstParts = new[] { "Fast", "Red", "Ultra", "Angry", "Quick", "Smooth", "Turbo", "Furious", "Lucky", "Diesel", "Brute", "Magic", "Little", "Fat", "Big", "Hard" };
		string[] secondParts = new[] { "Racer", "Drifter", "Guy", "Thief", "Buddy", "Bandit", "Bullet", "Smoke", "Devil", "Clutch", "Apex", "Snake", "Viper", "Bolt", "Duster", "Engine" };
		return firstParts.RandomElement() + secondParts.RandomElement() + UnityEngine.Random.Range(10, 999);
	}

	public static DateTime ReadIndependentDate(string date)
	{
		return DateTime.Parse(date, CultureInfo.InvariantCulture);
	}

	public static byte[] SerializeToBytes<T>(T toSerialize)
	{
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();

		bf.Serialize(ms, toSerialize);
		return ms.ToArray();
	}

	public static T DeserializeFromBytes<T>(byte[] stream)
	{
		T value;
		BinaryFormatter bf = new BinaryFormatter();

		using (MemoryStream ms = new MemoryStream(stream))
		{
			value = (T) Convert.ChangeType(bf.Deserialize(ms), typeof(T));
		}

		return value;
	}

	public static string BytesToString(byte[] bytes)
	{
		return Convert.ToBase64String(bytes);
	}

	public static byte[] StringToBytes(string data)
	{
		return Convert.FromBase64String(data);
	}

	public static string SerializeToString<T>(T toSerialize)
	{
		return BytesToString(SerializeToBytes(toSerialize));
	}

	public static T DeserializeFromString<T>(string baseEncodedStream) where T : class
	{
		var serializedBytes = Convert.FromBase64String(baseEncodedStream);

		return DeserializeFromBytes<T>(serializedBytes);
	}

	public static bool RandomBool(float trueProbability)
	{
		// A probability of 0 or less is never true, and one above 1 is always true.
		return UnityEngine.Random.Range(0f, 1f) < trueProbability;
	}

	public static string GetPriceAsStringWith99(int price)
	{
		return string.Format("{0}.99", price - 1);
	}

	public static string GetDeviceID()
	{
		// The hashed device identifier is computed once and then served from deviceID.
		if (string.IsNullOrEmpty(deviceID))
		{
			deviceID = GetSHA1Hash(SystemInfo.deviceUniqueIdentifier);
			return deviceID;
		}
		else
		{
			return deviceID;
		}
	}

	public static string GetSHA1Hash(string stringToHash)
	{
		using (var sha1 = new SHA1Managed())
		{
			// SHA-1 over the ASCII bytes yields 20 bytes, which become 40 hex digits once
			// BitConverter's dashes are removed; these are then split into five lowercase groups
			// of 8.
			string hash = System.BitConverter.ToString(sha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(stringToHash)));
			hash = hash.Replace("-", string.Empty);

			string hashed = Hyphenate(hash, 8);
			hashed = hashed.ToLower();
			return hashed;
		}
	}

	public static string Hyphenate(string str, int pos)
	{
		string result = Regex.Replace(str, ".{" + pos.ToString() + "}", "$0-");
		// The regex adds '-' after every full group of pos characters, and Remove then drops the
		// last character. That character is the added hyphen when the length is a multiple of pos,
		// as with the 40-digit hash.
		result = result.Remove(result.Length - 1);

		return result;
	}

	public static string ToUpperCamelCase(string input)
	{
		// Lowercases the input, splits on spaces while dropping empty words, capitalises each
		// first letter and rejoins with single spaces: "hELLO   world" becomes "Hello World".
		input = input.ToLower();

		string[] words = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string output = string.Empty;

		for (int i = 0; i < words.Length; i++)
		{
			words[i] = words[i].First().ToString().ToUpper() + words[i].Substring(1);
			output += words[i];

			if ((i + 1) < words.Length)
			{
				output += " ";
			}
		}

		return output;
	}

	public static Vector2Int GetRenderTextureSize(RectTransform rect)
	{
		Vector2 rectSize = rect.rect.size;
		// Width is a third of the screen width, and height keeps the rect's aspect: a 200 by 400
		// rect on a 1080-wide screen gives 360 by 720.
		float divider = rectSize.y / rectSize.x;

		float wantedSize = GetScreenWidth() / 3f;

		return new Vector2Int((int)wantedSize, (int)(wantedSize * divider));
	}
	public static Vector2Int GetRenderTextureSize(float x, float y)
	{
		Vector2 rectSize = new Vector2(x, y);
		float divider = rectSize.y / rectSize.x;

		float wantedSize = GetScreenWidth() / 3f;

		return new Vector2Int((int)wantedSize, (int)(wantedSize * divider));
	}

	static float GetScreenWidth()
	{
		return Screen.width;
	}
}
