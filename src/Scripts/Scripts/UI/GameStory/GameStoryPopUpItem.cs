/*
 * Game story popup showing a building's name, story note and icon from the current world's
 * building visual data, coloured from the given visual info. Closing it hides the object and
 * clears the popup manager's active flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameStoryPopUpItem : MonoBehaviour 
{
    [SerializeField] 
    private Image popUpImage;

    [SerializeField] 
    private TextMeshProUGUI titleText;

    [SerializeField] 
    private Image icon;

	[SerializeField]
	Image iconBG;

    [SerializeField] 
    private TextMeshProUGUI storyNote;

	[SerializeField] 
	private Image exitButtonNormalBG;

	[SerializeField] 
	private Image exitButtonPressedBG;

	[SerializeField] 
	private TextMeshProUGUI okButtonText;

	public Image PopUpImage 
	{ 
		get { 
			return popUpImage; 
		} 
		set { 
			popUpImage = value; 
		} 
	}

	public void OnIgnoreButtonClick()
	{
		DisableObject();
	}

	public void Refresh(UIVisualInfo info, int buildingID)
	{
		RefreshVisual (info, buildingID);
	}

	void RefreshVisual(UIVisualInfo info, int buildindID)
	{
		exitButtonNormalBG.material.SetColor ("_R", info.SettingsExitButtonNormalMainBG);
		exitButtonNormalBG.material.SetColor ("_B", info.SettingsExitButtonNormalSecondBG);
		exitButtonPressedBG.color = info.SettingsExitButtonPressedBG;

        // Only the last decimal digit of the building ID picks the entry, so ID 23 reads entry 3.
        BuildingVisualInfo visInfo = DBs.BuildingsVisualInfoDB(Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentWorldID()).Infos[buildindID % 10];

		iconBG.color = info.PopupGameStoryIconBG;

        titleText.text = visInfo.Name;
        storyNote.text = visInfo.StoryNote;

        icon.sprite = visInfo.Icon;
		okButtonText.color = info.TextsColor;


        // Native size comes first so the 1.5 scale applies to the sprite's own pixel size.
        icon.SetNativeSize();
		icon.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
	}

	void DisableObject()
	{
		gameObject.SetActive(false);
		PopupManager.Instance.IsAnyPopUpActive = false;
	}
}
