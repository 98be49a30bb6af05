/*
 * Init hands the UI manager and the tutorial controller one shared TutorialData instance. Start
 * logs the game-started milestone and, while GDPR is not accepted, asks the popup manager to show
 * the EULA popup.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Tutorial;

public class GameSceneBuilder : MonoBehaviour
{
    [SerializeField, Required] private UIManager uiManager;
    [SerializeField, Required] private TutorialController tutorialController;
    
    public void Init()
    {
        TutorialData data = new TutorialData();
        
        uiManager.Init(data);
        tutorialController.Init(data);
    }

    private void Start()
    {        
        SelbeDor.Milestones.GameStarted.LogEvent();
        
        if (!DeviceData.IsGDPRAccepted)
        {
            PopupManager.Instance.TryDisplayEulaPopup();
        } 
    }
}
