/*
 * Each debug action writes straight into the stored cloud data or calls the economy core's writer
 * or the income calculator, with no checks of its own.
 */
using System;
using UnityEngine;
using IdleCore;

// The debug menu's actions: thin wrappers over the save data and the economy core.
public static class DebugMethods
{
	public static void GoToWorld(int worldID)
	{
		Singleton<IdleCoreManager>.Instance.UIWriter.GoToWorld (worldID);
	}

	public static void RemovePrefs()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
	}

	public static void AddCash(Cash cash)
	{
		// Adds to the stored cash total directly, bypassing the economy core's writer.
		StoredData.CloudData.CommonVariables.Cash += cash.Value;
	}

	public static void SkipTime(int hours)
	{
		// A negative hours value is passed on as a negative span.
		IncomeCalculator.OnTimeSkip (TimeSpan.FromHours (hours));
	}

	public static bool IsSpeedUpBonusActive()
	{
		return Boost (TemporaryBoostType.BoostCoins).IsActive;
	}

	public static void SetSpeedUpBonusActive(bool isActive)
	{
		// Only the flag changes; the time left is set separately through the matching time-left
		// method.
		Boost (TemporaryBoostType.BoostCoins).IsActive = isActive;
	}

	public static void SetSpeedUpBonustimeLeft(double timeLeft)
	{
		Singleton<IdleCoreManager>.Instance.UIWriter.SetSpeedUpBonusTimeLeft (timeLeft);
	}

	public static bool IsFortuneWheelBonusActive()
	{
		return Boost (TemporaryBoostType.FortuneWheel).IsActive;
	}

	public static void SetFortuneWheelBonusActive(bool isActive)
	{
		Boost (TemporaryBoostType.FortuneWheel).IsActive = isActive;
	}

	public static void SetFortuneWheelBonusTimeLeft(double timeLeft)
	{
		Singleton<IdleCoreManager>.Instance.UIWriter.SetFortuneWheelBonusTimeLeft (timeLeft);
	}

	static TemporaryBoostData Boost(TemporaryBoostType type)
	{
		// Indexed by the enum's numeric value, so the stored boosts must be ordered as
		// TemporaryBoostType; a value outside them throws.
		return StoredData.CloudData.CommonVariables.TemporaryBoostsData [(int)type];
	}
}
