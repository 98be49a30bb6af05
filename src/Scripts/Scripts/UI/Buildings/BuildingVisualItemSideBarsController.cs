/*
 * Drives a building item's two level bars and its level label. Init caches the building and seeds
 * the target boost level with the first entry of the income speed boost levels. RefreshLevelsBar
 * moves that target to the first boost level above the building's level, sets the stepped levels
 * bar and recolours everything from the current world's theme. SetNextLevelBarImageFill reads the
 * cached target, so it shows progress toward whichever level the last Init or RefreshLevelsBar
 * stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using IdleCore;
using TMPro;
using Sirenix.OdinInspector;

public class BuildingVisualItemSideBarsController : MonoBehaviour
{
	[SerializeField][Required]
	Image nextLevelBarImageBG;

	[SerializeField][Required]
	Image nextLevelBarImageFill;

	[SerializeField][Required]
	Image levelsBarImageBG;

	[SerializeField][Required]
	Image levelsBarImageFill;

	[SerializeField][Required]
	TextMeshProUGUI levelText;

	public int NextIncomeSpeedLevel
	{
		get{ return nextIncomeSpeedLevel; }
	}


	// Cached
	BuildingVisualItem building;
	/// <summary>
	/// Boost level the building is heading for, shared by both bars and exposed through
	/// NextIncomeSpeedLevel.
	/// </summary>
	int nextIncomeSpeedLevel;



	public void Init(BuildingVisualItem building)
	{
		this.building = building;
		nextIncomeSpeedLevel = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.First();
	}



	/// <summary>
	/// One theme index colours both bars' backgrounds and fills and the level text, so every list
	/// in the world's theme needs an entry at levelsIndex.
	/// </summary>
	void RefreshLevelsBarVisuals(int levelsIndex)
	{
		UITheme theme = DBs.UIThemeDB.Themes[CachedPlayerData.WorldID];

		levelsBarImageBG.color = theme.ScreenPanelLevelsBarBG[levelsIndex];
		levelsBarImageFill.color = theme.ScreenPanelLevelsBarFill[levelsIndex];

		nextLevelBarImageBG.color = theme.ScreenPanelLevelsBarBG[levelsIndex];
		nextLevelBarImageFill.color = theme.ScreenPanelLevelsBarFill[levelsIndex];

		levelText.color = theme.ScreenPanelLevelTextColors[levelsIndex];
	}

	public void SetNextLevelBarImageFill(int buildingLevel)
	{
		// Level 0 leaves the bar empty.
		if (buildingLevel != 0)
		{
			// Fill is progress between the previous boost level (0 before the first) and the
			// target: with levels 10, 25, 50 and building level 30, target 50 has index 2,
			// previous is 25, and fill is 5 / 25 = 0.2.
			int currentIncomeSpeedLevelIndex = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.IndexOf(nextIncomeSpeedLevel);
			int prewIncomeSpeedLevel = 0;

			if (currentIncomeSpeedLevelIndex > 0)
			{
				prewIncomeSpeedLevel = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels[currentIncomeSpeedLevelIndex - 1];
			}


			nextLevelBarImageFill.fillAmount =  (float)(buildingLevel - prewIncomeSpeedLevel) / (float)(nextIncomeSpeedLevel - prewIncomeSpeedLevel);
		}
		else
		{
			nextLevelBarImageFill.fillAmount = 0;
		}
	}

	public void RefreshLevelsBar()
	{
		// Получаем большую ближайшую скорость, если такая есть
		bool nextIncomeSpeedLevelExists = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Exists(x => x > building.BuildingLevel);

		if (nextIncomeSpeedLevelExists)
		{
			// Find returns the first entry above the building level in list order.
			nextIncomeSpeedLevel = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Find(x => x > building.BuildingLevel);

			// Получаем текущую следующую ближайшую скорость
			int currentIncomeSpeedLevelIndex = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.IndexOf(nextIncomeSpeedLevel);

			// Получаем индекс картинок для нового набора скоростей
			int levelsIndex;

			// Если последняя скорость
			if (DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Count - 1 == currentIncomeSpeedLevelIndex)
			{
				// The final boost level uses the theme's last colour set and a full bar, outside
				// the grouping below.
				levelsIndex = DBs.UIThemeDB.Themes[CachedPlayerData.WorldID].ScreenPanelLevelsBarBG.Count - 1;
				levelsBarImageFill.fillAmount = 1;
			}
			else
			{
				// Boost steps are grouped in sixes per colour set: index 8 gives set 1 and fill 2
				// / 5 = 0.4, while index 5 fills the bar completely.
				levelsIndex = currentIncomeSpeedLevelIndex / 6;
				levelsBarImageFill.fillAmount = (currentIncomeSpeedLevelIndex % 6) / 5.0f;
			}


			RefreshLevelsBarVisuals (levelsIndex);
		}
		else
		{
			// Past every boost level the target stays at the last one and the last colour set is
			// used; the levels bar fill keeps its previous value.
			nextIncomeSpeedLevel = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Last();
			RefreshLevelsBarVisuals(DBs.UIThemeDB.Themes[CachedPlayerData.WorldID].ScreenPanelLevelsBarFill.Count - 1);
		}


		// Записываем уровень здания
		levelText.text = building.BuildingLevel.ToString();
	}


	public void SetBuildingBought(bool isBought)
	{
		nextLevelBarImageBG.gameObject.SetActive(isBought);
		nextLevelBarImageFill.gameObject.SetActive(isBought);
		levelsBarImageBG.gameObject.SetActive(isBought);
		levelsBarImageFill.gameObject.SetActive(isBought);
		levelText.gameObject.SetActive(isBought);
	}
}
