/*
 * Handles the reset confirmation popup. Init and Show go straight to the visual manager, and both
 * the close and reset buttons end in Hide, which also clears PopupManager's IsAnyPopUpActive.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class UIResetPopupManager : MonoBehaviour
{
    [SerializeField, Required] private UIResetPopupVisualManager visualManager;

    public void Init()
    {
        visualManager.Init();
    }

    public void Show()
    {
        visualManager.Show();
    }

    public void OnCloseButton()
    {
        Hide();
    }

    public void OnResetButton()
    {
        // The world reset runs only once the white fade is full, 0.3 s in. The sound and Hide
        // below run at once, without waiting for the fade.
        Singleton<ScreenFader>.Instance.FadeInOut(inDuration: 0.3f, outDuration: 0.3f, fadeColor: Color.white, delayInFullyFaded: 0.1f, onFullyFaded: () => { Singleton<IdleCoreManager>.Instance.UIWriter.TryResetWorld(); });

        Singleton<SoundManager>.Instance.PlaySound(SoundType.Reset);

        Hide();
    }

    private void Hide()
    {
        visualManager.Hide();
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
