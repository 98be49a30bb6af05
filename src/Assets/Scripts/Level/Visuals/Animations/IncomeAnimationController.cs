/*
 * Tints the three income animation images with the current world's IncomeAnimation colour from the
 * UI visuals table. Init applies the colour once, so a world change needs Init to be called again.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class IncomeAnimationController : MonoBehaviour
{
    [SerializeField] Image animation1;
    [SerializeField] Image animation2;
    [SerializeField] Image animation3;

    public void Init()
    {
        Refresh();
    }

    void Refresh()
    {
        var themeInfo = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.WorldID];

        animation1.color = themeInfo.IncomeAnimation;
        animation2.color = themeInfo.IncomeAnimation;
        animation3.color = themeInfo.IncomeAnimation;
    }
}
