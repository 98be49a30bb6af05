/*
 * Turns typed debug text such as "2.5 k" into Cash and adds it on click. Digits and dots build the
 * number, while other non-space characters build an upper-cased suffix whose exponent from the
 * money database scales it.
 */
using UnityEngine;
using UnityEngine.UI;
using IdleCore;
using System;

public class AddCashButtonController : MonoBehaviour
{
	[SerializeField]
	Text amountText;

	public void OnClick()
	{
		Cash cash = GetValue (amountText.text);
		DebugMethods.AddCash (cash);
	}

	Cash GetValue(string text)
	{
		string amountString = string.Empty;
		string shortName = string.Empty;

		Cash cash = (Cash)0;

		double value = 0;
		float exponent = 0;


		for (int i = 0; i < text.Length; i++) 
		{
			if ((text [i] >= '0' && text [i] <= '9') || text [i] == '.') 
			{
				amountString += text [i];
			}
			else
			{
				if (text [i] == ' ') 
				{
					continue;
				}
				shortName += text [i];
			}
		}

		shortName = shortName.ToUpper ();

		exponent = GetPowerIndex (shortName);

		// If parsing fails, value stays 0 and the result is zero. If the suffix's entry has
		// Exponent 3, "2.5 k" gives 2.5 × 10^3 = 2500.
		double.TryParse (amountString, System.Globalization.NumberStyles.Float, CommonGetters.IndependentCultureInfo, out value);

		cash = (Cash)(value * Math.Pow (10, exponent));

		return cash;
	}

	float GetPowerIndex(string shortName)
	{
		MoneyInfo info = DBs.MoneyInfoDB.MoneyInfos.Find(x => x.ShortName == shortName);

		// A suffix that matches no entry uses the last entry's exponent.
		if (info == null)
		{
			info = DBs.MoneyInfoDB.MoneyInfos.Last ();
		}

		return info.Exponent;
	}
}
