/*
 * Debug popup that hides itself and clears the popup manager's active flag when dismissed, and can
 * open the leaderboards through the ranking adapter singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPopUpItem : MonoBehaviour
{
	[SerializeField] 
	private Image popUpImage;

	[SerializeField] 
	private Image exitButtonBG;

	public Image ExitButtonBG
	{
		get{ return exitButtonBG; }
		set{ exitButtonBG = value; }
	}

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
		gameObject.SetActive(false);
		PopupManager.Instance.IsAnyPopUpActive = false;
	}

	public void ShowLeaderboards()
	{
		"Trying to show leaderboards".DebugLog("JBTEST");

		Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards ();
	}
}
