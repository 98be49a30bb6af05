using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine;

// The engineers screen: the engineers the player has and those a reset would add, with their income bonus,
// and the reset button, which asks for confirmation in the reset popup.
public class UIEngineersScreenManager : MonoBehaviour
{
    [SerializeField, Required] private UIEngineersScreenVisualManager visualManager;

    public void Init(Tutorial.TutorialData data)
    {
        visualManager.Init(data);
        RefreshTexts();
    }

    public void OnResetButton()
    {
        PopupManager.Instance.TryDisplayResetPopup();
    }

    private void Update()
    {
        RefreshTexts();
    }

    private void RefreshTexts()
    {
        var reader = Singleton<IdleCoreManager>.Instance.UIReader;
        double engineers = reader.GetCurrentEngineersCount();
        double engineersAfterReset = reader.GetEngineersCountAfterReset();
        double bonusPerEngineer = DBs.CommonSettings.BonusPerEngineer;
        visualManager.RefreshTexts((Cash)engineers, (Cash)(engineers * bonusPerEngineer), (Cash)engineersAfterReset, (Cash)(engineersAfterReset * bonusPerEngineer));
    }
}
