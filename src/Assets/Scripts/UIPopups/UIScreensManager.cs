/*
 * Initializes the main screens in one call. The buildings, upgrades, fortune wheel, engineers and
 * shop screens each receive the same tutorial data, while the settings screen's Init takes no
 * arguments. The class keeps only inspector references and no state of its own.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class UIScreensManager : MonoBehaviour
{
    [SerializeField, Required] private UIBuildingsScreenVisualManager buildingsScreenVisualManager;
    [SerializeField, Required] private UIUpgradesScreenVisualManager upgradesScreenVisualManager;
    [SerializeField, Required] private UIEngineersScreenManager engineersScreenManager;
    [SerializeField, Required] private UIShopScreenVisualManager shopScreenVisualManager;
    [SerializeField, Required] private UIFortuneWheelScreenManager fortuneWheelScreenManager;
    [SerializeField, Required] private UISettingsScreenManager settingsScreenManager;

    public void Init(Tutorial.TutorialData tutorialData)
    {
        buildingsScreenVisualManager.Init(tutorialData);
        upgradesScreenVisualManager.Init(tutorialData);
        fortuneWheelScreenManager.Init(tutorialData);
        engineersScreenManager.Init(tutorialData);
        settingsScreenManager.Init();
        shopScreenVisualManager.Init(tutorialData);
    }
}
