/*
 * Reset confirmation popup. Init forwards to the buttons controller to show its buttons. Closing
 * deactivates this object and clears PopupManager's IsAnyPopUpActive flag.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class UIResetPopup : UIRefreshableItem
{
    #region Inspector serializable fields
    [SerializeField, Required] private UIResetPopupButtonsVisualController uIResetPopupButtonsVisualController;
    #endregion

    #region Public functions
    public void Init()
    {
        uIResetPopupButtonsVisualController.Init();
    }

    public void OnCloseButton()
    {
        DisableObject();
    }

    /// <summary>
    /// This is the same close sequence as UIPopupExitButton.DisableObject.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
    #endregion

    #region UIRefreshableItem fucntions
    /// <summary>
    /// Nothing to set up or theme here; the buttons controller handles its own colors.
    /// </summary>
    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
    }
    #endregion
}
