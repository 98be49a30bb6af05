/*
 * Thin front for the withdraw-consent popup: Init and Show forward to the visual manager, and the
 * quit button closes the application.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class UIWithdrawConsentPopupManager : MonoBehaviour
{
    [Required]
    [SerializeField]
    private UIWithdrawConsentPopupVisualManager visualManager;

    public void Init()
    {
        visualManager.Init();
    }

    public void Show()
    {
        visualManager.Show();
    }

    public void OnQuitButton()
    {
        Application.Quit();
    }
}
