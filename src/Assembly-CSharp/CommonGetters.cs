/*
 * Supplies shared values: the Unix epoch date and culture-invariant formatting settings.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class CommonGetters
{
	/// <summary>
	/// Kind is Unspecified, since no DateTimeKind is passed.
	/// </summary>
	public static DateTime StartDate => new DateTime(1970, 1, 1, 0, 0, 0, 0);
	public static CultureInfo IndependentCultureInfo => CultureInfo.InvariantCulture;
	public static DateTime OldDate => new DateTime(1970, 1, 1, 0, 0, 0, 0);
}
