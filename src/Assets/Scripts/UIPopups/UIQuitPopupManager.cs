using UnityEngine;

// The exit confirmation the back key opens: quit leaves the game, cancel closes the popup.
public class UIQuitPopupManager : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void OnQuitButton()
    {
        Application.Quit();
    }

    public void OnCancelButton()
    {
        gameObject.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
