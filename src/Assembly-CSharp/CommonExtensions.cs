/*
 * Extension helpers used across the game: display formatting and rounding of numbers, parsing of
 * delimited strings into typed lists and weighted entries, list shortcuts, Rect geometry, colour
 * and vector component edits, and GameObject, CanvasGroup and coroutine conveniences. Most methods
 * stand alone; SplitToObjectWithProbabilities builds on Split, RoundCash on RoundWithPlaces,
 * HasUniqueElements on the duplicate search, and the date and casing helpers forward to
 * CommonMethods. No state is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class CommonExtensions
{
	public static string Ordinal(this int number)
	{
		string numberString = number.ToString();

		// Zero and negative numbers come back as plain digits with no suffix.
		if (number < 1)
		{
			return numberString;
		}

		// Only the last two digits decide the suffix, so 11 to 13 of every hundred take "th": 112
		// reduces to 12 and gives "112th", while 123 reduces to 23, then to 3 at the switch,
		// giving "123rd".
		number %= 100;

		if ((number >= 11) && (number <= 13))
		{
			return numberString + "th";
		}

		switch (number % 10)
		{
		case 1:
			return numberString + "st";
		case 2:
			return numberString + "nd";
		case 3:
			return numberString + "rd";
		default:
			return numberString + "th";
		}
	}

	public static void SetLayerRecursively(this GameObject obj, int layer)
	{
		obj.layer = layer;

		// Transform enumeration yields the direct children, inactive ones included, and the
		// recursion reaches every descendant.
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, layer);
		}
	}

	public static void SetActive(this GameObject[] array, bool value)
	{
		foreach (GameObject obj in array)
		{
			// Destroyed or unassigned entries compare equal to null and are skipped.
			if (obj != null)
			{
				obj.SetActive(value);
			}
		}
	}

	public static void SetActive(this List<GameObject> array, bool value)
	{
		foreach (GameObject obj in array)
		{
			if (obj != null)
			{
				obj.SetActive(value);
			}
		}
	}

	public static Vector3 ToVector3(this Vector2 current)
	{
		return new Vector3(current.x, current.y);
	}

	/// <summary>
	/// Joins each element's text with the separator after an optional "title: " prefix, then strips
	/// trailing separators: [1,2,3] with ',' and title "ids" gives "ids: 1,2,3".
	/// </summary>
	public static string ToString<T>(this IEnumerable<T> array, char separator, string title = null)
	{
		StringBuilder sb = new StringBuilder();

		if (title != null)
		{
			sb.Append(title).Append(": ");
		}

		foreach (T data in array)
		{
			sb.AppendFormat("{0}{1}", data.ToString(), separator);
		}

		string result = sb.ToString().TrimEnd(separator);

		return result;
	}

	/// <summary>
	/// Enums go through Enum.Parse and other types through Convert.ChangeType. Leading and trailing
	/// separators are trimmed first, so ",1,2," yields [1,2]. A piece that fails to convert, such
	/// as an empty piece for a numeric T, is logged and left out. An empty string yields an empty
	/// list, and so does null, after a logged error.
	/// </summary>
	public static List<T> Split<T>(this string data, char separator)
	{
		List<T> result = new List<T>();

		if (data == String.Empty)
		{
			return result;
		}

		try
		{
			data = data.TrimEnd(separator);
			data = data.TrimStart(separator);

			string[] elements = data.Split(separator);

			foreach (string element in elements)
			{
				try
				{
					if (typeof(T).IsEnum)
					{
						result.Add((T)Enum.Parse(typeof(T), element));
					}
					else
					{
						result.Add((T)Convert.ChangeType(element, typeof(T)));
					}
				}
				catch (Exception)
				{
					Debug.LogError("Conversion failed");
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("Splitting failed");
		}

		return result;
	}

	/// <summary>
	/// Each piece has the form object, pair separator, probability, and the probability is parsed
	/// with the culture from CommonGetters. With ';' and ':' the text "A:1;B:3" yields two entries
	/// weighted 1 and 3. A piece without a probability part is logged and skipped.
	/// </summary>
	public static List<ObjectWithProbability<OBJECT_TYPE>> SplitToObjectWithProbabilities<OBJECT_TYPE, PROBABILITY_TYPE>(this string data, char separator, char object_propabilitySeparator)
	{
		List<string> preresult = Split<string>(data, separator);
		List<ObjectWithProbability<OBJECT_TYPE>> result = new List<ObjectWithProbability<OBJECT_TYPE>>();

		foreach (string element in preresult)
		{
			try
			{
				string[] objprob = element.Split(object_propabilitySeparator);
				if (typeof(OBJECT_TYPE).IsEnum)
				{
					result.Add(new ObjectWithProbability<OBJECT_TYPE>((OBJECT_TYPE)Enum.Parse(typeof(OBJECT_TYPE), objprob[0]), float.Parse(objprob[1], CommonGetters.IndependentCultureInfo)));
				}
				else
				{
					result.Add(new ObjectWithProbability<OBJECT_TYPE>((OBJECT_TYPE)Convert.ChangeType(objprob[0], typeof(OBJECT_TYPE)), float.Parse(objprob[1], CommonGetters.IndependentCultureInfo)));
				}
			}
			catch (Exception)
			{
				Debug.LogError("Splitting failed");
			}
		}

		return result;
	}

	public static void CopyTo<T>(this List<T> array, List<T> array2)
	{
		if (array2 == null)
		{
			array2 = new List<T>();
		}

		foreach (T element in array)
		{
			array2.Add(element);
		}
	}

	public static void CopyTo<T>(this T[] array, List<T> array2)
	{
		if (array2 == null)
		{
			array2 = new List<T>();
		}

		foreach (T element in array)
		{
			array2.Add(element);
		}
	}

	public static T Last<T>(this List<T> list)
	{
		// Throws on an empty list; RemoveLast and RemoveFirst instead do nothing in that case.
		return list[list.Count - 1];
	}

	public static T Last<T>(this T[] list)
	{
		return list[list.Length - 1];
	}

	public static void RemoveLast<T>(this List<T> list)
	{
		if (list.Count > 0)
		{
			list.RemoveAt(list.Count - 1);
		}
	}

	public static T First<T>(this List<T> list)
	{
		return list[0];
	}

	public static void RemoveFirst<T>(this List<T> list)
	{
		if (list.Count > 0)
		{
			list.RemoveAt(0);
		}
	}

	// Includes center
	public static List<T> GetObjectsInRange<T>(this List<T> list, int center, int range)
	{
		// A zero range returns only the centre element.
		if (range == 0)
		{
			List<T> temp = new List<T>();
			temp.Add(list[center]);
			return temp;
		}

		if (range < 0)
		{
			throw new Exception("Range need to have positive value!");
		}

		// Both ends are clamped to the list and never cross the centre, so the window shrinks at
		// the edges: centre 1 and range 3 in a five-element list give start 0 and end 4, returning
		// all five elements.
		int start = Mathf.Clamp(center - range, 0, center);
		int end = Mathf.Clamp(center + range, center, list.Count - 1);

		return list.GetRange(start, end - start + 1);
	}

	public static void Remove<T>(this List<T> list, IEnumerable<T> toRemove)
	{
		foreach (T element in toRemove)
		{
			list.Remove(element);
		}
	}

	public static string ToStringWithSpacing(this int value)
	{
		// The invariant format is read-only, so a clone takes the space separator: 1234567 becomes
		// "1 234 567".
		NumberFormatInfo currencyFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
		currencyFormat.NumberGroupSeparator = " ";
		string str = value.ToString("#,0", currencyFormat);
		return str;
	}

	public static int RoundCash(this int value)
	{
		// The digit count sets how many leading digits survive: one digit stays as is, two digits
		// keep one (47 becomes 50), and three or more keep two.
		switch (value.ToString().Length)
		{
		case 1:
			return value;
		case 2:
			return value.RoundWithPlaces(1);
		default:
			return value.RoundWithPlaces(2);
		}
	}

	public static int RoundWithPlaces(this int value, int importantDigits)
	{
		int digitsCount = value.ToString().Length;
		// roundFactor is 10 raised to the count of dropped digits: 1234 keeping two digits has
		// factor 100, 12.34 rounds to 12, giving 1200. Mathf.RoundToInt sends halves to the even
		// neighbour, so 45 keeping one digit gives 40.
		float roundFactor = Mathf.Pow(10, digitsCount - importantDigits);
		float result = Mathf.RoundToInt(value / roundFactor) * roundFactor;
		return (int)result;
	}

	// Changes only alpha
	public static Color ChangeA(this Color color, float a)
	{
		Color final = color;
		final.a = a;
		return final;
	}

	public static Color32 ChangeA(this Color32 color, byte a)
	{
		color.a = a;
		return color;
	}

	public static void CallAfterFrames(this MonoBehaviour mono, Action action, int frames = 1)
	{
		// The coroutine belongs to mono, so it stops if mono is destroyed or its object is
		// deactivated before the frames pass.
		mono.StartCoroutine(CallAfterFrames(action, frames));
	}

	private static System.Collections.IEnumerator CallAfterFrames(Action action, int frames = 1)
	{
		// Each null yield waits one frame; with frames 0 the action runs at once inside
		// StartCoroutine.
		for (int i = 0; i < frames; i++)
		{
			yield return null;
		}

		action.Invoke();
	}

	public static float NextFloat(this System.Random random, float min, float max)
	{
		// NextDouble lies in [0, 1), so results run from min up to, but not including, max.
		return min + (float)random.NextDouble() * (max - min);
	}

	public static string IndependentFormat(this DateTime date)
	{
		// The invariant culture keeps this text identical on every device, and ReadIndependentDate
		// parses it back.
		return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
	}

	public static void SetVisibleAndInteractable(this CanvasGroup group, bool visible)
	{
		// Alpha, interactability and raycast blocking change together, so a hidden group neither
		// shows nor takes input.
		group.alpha = visible ? 1 : 0;
		group.interactable = visible;
		group.blocksRaycasts = visible;
	}

	public static bool HasUniqueElements(this List<int> list)
	{
		return !list.GetNotUniqueElementSearchResult().FoundNotUnique;
	}

	public static List<T> MergeWith<T>(this List<T> thisList, List<T> other)
	{
		// The result is a new list: thisList as is, then each element of other that is not yet
		// present. Repeats already in thisList stay.
		List<T> result = new List<T>(thisList);

		foreach (T element in other)
		{
			if (!result.Contains(element))
			{
				result.Add(element);
			}
		}

		return result;
	}

	/// <summary>
	/// Result of the duplicate search: whether a repeat exists, its last index in the original list
	/// and its value, or false, -1 and -1 when there is none.
	/// </summary>
	public class UniqueElementsSearchResult
	{
		private bool foundNotUnique;
		private int index;
		private int value;

		public UniqueElementsSearchResult(bool foundNotUnique, int index, int value)
		{
			this.foundNotUnique = foundNotUnique;
			this.index = index;
			this.value = value;
		}

		public bool FoundNotUnique => foundNotUnique;

		public int Index => index;

		public int Value => value;
	}

	public static UniqueElementsSearchResult GetNotUniqueElementSearchResult(this List<int> list)
	{
		// Sorting a copy puts equal values side by side without reordering the caller's list, and
		// the smallest repeated value is reported: for [5,3,5,1] the copy is [1,3,5,5], giving
		// value 5 at original index 2. Lists of zero or one element report no repeat.
		List<int> tmpList = new List<int>(list);
		tmpList.Sort();

		for (int i = 0; i < tmpList.Count - 1; i++)
		{
			if (tmpList[i] == tmpList[i + 1])
			{
				return new UniqueElementsSearchResult(true, list.FindLastIndex(x => x == tmpList[i]), tmpList[i]);
			}
		}

		return new UniqueElementsSearchResult(false, -1, -1);
	}

	public static void DebugLog(this object obj, string label = "DEVTEST")
	{
		Debug.Log(label != null ? label + ": " + obj : obj);
	}

	public static int RoundWithGranulation(this int number, int granulation)
	{
		// Rounds to the nearest multiple, with halves going up: granulation 5 turns 17 (rest 2)
		// into 15 and 18 (rest 3) into 20.
		int rest = number % granulation;
		int nearest = number / granulation * granulation;
		int add = 0;

		if (rest >= granulation / 2f)
		{
			add = granulation;
		}

		return nearest + add;
	}

	public static Rect Rect(this Texture2D texture2D)
	{
		return new Rect(0, 0, texture2D.width, texture2D.height);
	}

	public static Rect Rect(this RenderTexture texture)
	{
		return new Rect(0, 0, texture.width, texture.height);
	}

	public static Vector2 WorldSize(this Camera camera)
	{
		// orthographicSize is half the visible height, so size 5 at aspect 16:9 gives about 17.78
		// by 10 world units.
		return new Vector2(camera.orthographicSize * 2f * camera.aspect, camera.orthographicSize * 2f);
	}

	public static float SumOfAxis(this Vector3 value)
	{
		return value.x + value.y + value.z;
	}

	public static Rect Resized(this Rect toResize, float xToAdd, float yToAdd)
	{
		// Grows the rect by the given amounts on every side around the same centre; negative
		// amounts shrink it.
		return new Rect()
		{
			x = toResize.x - xToAdd,
			y = toResize.y - yToAdd,
			width = toResize.width + xToAdd * 2f,
			height = toResize.height + yToAdd * 2f
		};
	}

	public static Rect Cliped(this Rect toClip, Rect clippingRect)
	{
		Rect result = new Rect();

		// The origin is clamped into clippingRect, and each size is the smaller extent left in
		// either rect past that origin: (0,0,10,10) clipped by (5,5,10,10) starts at 5,5 with
		// width min(10-5, 10-0) = 5.
		result.x = Mathf.Clamp(toClip.x, clippingRect.xMin, clippingRect.xMax);
		result.y = Mathf.Clamp(toClip.y, clippingRect.yMin, clippingRect.yMax);
		result.width = Mathf.Min(toClip.width - (result.x - toClip.x), clippingRect.width - (result.x - clippingRect.x));
		result.height = Mathf.Min(toClip.height - (result.y - toClip.y), clippingRect.height - (result.y - clippingRect.y));

		return result;
	}

	public static bool Inside(this Rect thisRect, Rect rect)
	{
		return thisRect.xMin <= rect.xMin && thisRect.xMax >= rect.xMax && thisRect.yMin <= rect.yMin && thisRect.yMax >= rect.yMax;
	}

	public static Rect MergedWith(this Rect first, Rect toMerge)
	{
		// its safe to assume width and height of first are larger than 0
		Rect merged = new Rect(int.MaxValue, int.MaxValue, 0, 0);

		merged.x = Mathf.Min(first.x, toMerge.x);
		merged.y = Mathf.Min(first.y, toMerge.y);

		merged.width = Mathf.Max(first.xMax, toMerge.xMax) - merged.x;
		merged.height = Mathf.Max(first.yMax, toMerge.yMax) - merged.y;

		return merged;
	}

	/// <summary>
	/// These corner names treat yMin as the top edge, so LeftBottom pairs xMin with yMax.
	/// </summary>
	public static Vector2 LeftTop(this Rect rect)
	{
		return rect.min;
	}

	public static Vector2 RightBottom(this Rect rect)
	{
		return rect.max;
	}

	public static Vector2 LeftBottom(this Rect rect)
	{
		return new Vector2(rect.xMin, rect.yMax);
	}

	public static Vector2 RightTop(this Rect rect)
	{
		return new Vector2(rect.xMax, rect.yMin);
	}

	/// Returns new Position in Rect of project
	public static Vector2 RandomPositionInside(this Rect rect)
	{
		float newX = rect.xMin + rect.width * UnityEngine.Random.value;
		float newY = rect.yMin + rect.height * UnityEngine.Random.value;

		return new Vector2(newX, newY);
	}

	public static Color ChangeRGB(this Color color, Color rgb)
	{
		Color result = color;

		result.r = rgb.r;
		result.g = rgb.g;
		result.b = rgb.b;

		return result;
	}
	/// <summary>
	/// Scaling truncates, so 0.5 becomes 127, not 128.
	/// </summary>
	public static int RAsInt(this Color color)
	{
		return (int)(color.r * 255);
	}
	public static int GAsInt(this Color color)
	{
		return (int)(color.g * 255);
	}
	public static int BAsInt(this Color color)
	{
		return (int)(color.b * 255);
	}

	public static int AAsInt(this Color color)
	{
		return (int)(color.a * 255);
	}

	public static int AsColor0_255(this float number)
	{
		return (int)(number * 255);
	}

	public static float AsColor0_1(this int number)
	{
		return number / 255f;
	}


	public static string ToString<T>(this IEnumerable<T> array, string separator, string title = null)
	{
		StringBuilder sb = new StringBuilder();

		if (title != null)
		{
			sb.Append(title).Append(": ");
		}

		foreach (T data in array)
		{
			sb.AppendFormat("{0}{1}", data.ToString(), separator);
		}

		// TrimEnd treats the separator's characters as a set, so with ", " any trailing run of
		// commas and spaces is removed.
		string result = sb.ToString().TrimEnd(separator.ToCharArray());

		return result;
	}
	public static string ToString<KeyType, ValueType>(this Dictionary<KeyType, ValueType> dict, string separator, string title = null)
	{
		StringBuilder sb = new StringBuilder();

		if (title != null)
		{
			sb.Append(title).Append(": ");
		}

		foreach (var data in dict)
		{
			sb.AppendFormat("{0}={1}{2}", data.Key, data.Value, separator);
		}

		string result = sb.ToString().TrimEnd(separator.ToCharArray());

		return result;
	}

	public static bool SetActiveIfInactive(this GameObject obj)
	{
		// Returns true only when this call switched the object on; a child of an inactive parent
		// gets its own flag set yet stays hidden.
		if (!obj.activeSelf)
		{
			obj.SetActive(true);
			return true;
		}

		return false;
	}

	public static void SetInactiveIfActive(this GameObject obj)
	{
		if (obj.activeSelf)
		{
			obj.SetActive(false);
		}
	}

	public static void SetColors(this Material mat, UITheme3ColorsObject colors)
	{
		// A theme colour with zero alpha leaves the matching material property as it was.
		if (colors.r.a != 0)
		{
			mat.SetColor("_R", colors.r);
		}

		if (colors.g.a != 0)
		{
			mat.SetColor("_G", colors.g);
		}

		if (colors.b.a != 0)
		{
			mat.SetColor("_B", colors.b);
		}
	}

	public static int GetVisibleCornernCount(this RectTransform input, RectTransform viewport)
	{
		Vector3[] inputWorldCorners = new Vector3[4];
		input.GetWorldCorners(inputWorldCorners);

		Vector3[] viewportCorners = new Vector3[4];
		viewport.GetWorldCorners(viewportCorners);

		// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 3
		// give the viewport's width and corners 0 and 1 its height.
		Rect viewportRect = new Rect(viewportCorners[0].x, viewportCorners[0].y, viewportCorners[3].x - viewportCorners[0].x, viewportCorners[1].y - viewportCorners[0].y);

		int visibleCount = 0;

		// Rect.Contains tests only x and y; the count runs from 0 to 4, reaching 4 when every
		// corner is inside.
		for (int i = 0; i < inputWorldCorners.Length; i++)
		{
			if (viewportRect.Contains(inputWorldCorners[i]))
			{
				visibleCount++;
			}
		}

		return visibleCount;
	}

	public static Vector3 ChangeX(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 ChangeY(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	public static Vector3 ChangeZ(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	public static Vector3 AddX(this Vector3 v, float x)
	{
		return new Vector3(v.x + x, v.y, v.z);
	}

	public static Vector3 AddY(this Vector3 v, float y)
	{
		return new Vector3(v.x, v.y + y, v.z);
	}

	public static Vector3 AddZ(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, v.z + z);
	}

	public static Vector3 MultiplyX(this Vector3 v, float x)
	{
		return new Vector3(v.x * x, v.y, v.z);
	}

	public static Vector3 MultiplyY(this Vector3 v, float y)
	{
		return new Vector3(v.x, v.y * y, v.z);
	}

	public static Vector3 Multiply(this Vector3 v, Vector3 by)
	{
		return new Vector3(v.x * by.x, v.y * by.y, v.z * by.z);
	}

	public static Vector2 ChangeX(this Vector2 v, float x)
	{
		return new Vector2(x, v.y);
	}

	public static Vector2 ChangeY(this Vector2 v, float y)
	{
		return new Vector2(v.x, y);
	}

	public static Vector2 Multiply(this Vector2 v, Vector3 by)
	{
		return new Vector2(v.x * by.x, v.y * by.y);
	}

	public static DateTime ReadIndependentDate(this string date)
	{
		return CommonMethods.ReadIndependentDate(date);
	}

	public static string ToUpperCamelCase(this string input)
	{
		return CommonMethods.ToUpperCamelCase(input);
	}
}
