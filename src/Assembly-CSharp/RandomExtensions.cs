/*
 * Random picks from arrays and lists using Unity's global generator or a given System.Random, plus
 * a weighted pick over ObjectWithProbability pairs. Index draws use an exclusive upper bound, so
 * they stay in range, and an empty collection throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public static class RandomExtensions
{
	// easier call for randoming element for array
	public static T RandomElement<T>(this T[] list)
	{
		int randomValue = Random.Range(0, list.Length);

		return list[randomValue];
	}

	// easier call for randoming element for array
	public static T RandomElement<T>(this T[] list, System.Random random)
	{
		int randomValue = random.Next(0, list.Length);

		return list[randomValue];
	}

	// easier call for randoming element for list
	public static T RandomElement<T>(this List<T> list)
	{
		int randomValue = Random.Range(0, list.Count);

		return list[randomValue];
	}

	// easier call for randoming element for list
	public static T RandomElement<T>(this List<T> list, System.Random random)
	{
		int randomValue = random.Next(0, list.Count);

		return list[randomValue];
	}

	public static T RandomElementExcluding<T>(this List<T> list, T elementToExclude)
	{
		T result;

		// Redraws while the excluded element comes up, stopping when the list has one element or
		// holds nothing else; in that case the excluded element is returned anyway.
		do
		{
			result = list.RandomElement();
		} while (list.Count > 1 && result.Equals(elementToExclude) && list.Exists(x => !x.Equals(elementToExclude)));

		return result;
	}

	// easier call for randoming element with probability
	public static T RandomWithProbability<T>(this List<ObjectWithProbability<T>> probabilities)
	{
		float probabilitySum = 0;

		foreach (ObjectWithProbability<T> probability in probabilities)
		{
			probabilitySum += probability.probability;
		}

		// Weights need not sum to 1: for weights 1 and 3, a draw of 2.5 passes the first bound of
		// 1 and falls under 4, picking the second object. An empty list logs an error and returns
		// default.
		float randomValue = Random.Range(0f, probabilitySum);
		float sum = 0;

		for (int i = 0; i < probabilities.Count; i++)
		{
			if (randomValue <= sum + probabilities[i].probability)
			{
				return probabilities[i].targetObject;
			}
			else
			{
				sum += probabilities[i].probability;
			}
		}

		Debug.LogError("RandomIndex exception");
		return default(T);
	}
}

public class ObjectWithProbability<T>
{
	public T targetObject;
	public float probability;

	public ObjectWithProbability(T targetObject, float probability)
	{
		this.targetObject = targetObject;
		this.probability = probability;
	}
}
