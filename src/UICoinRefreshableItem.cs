/*
 * Switches a coin image between the shared active and inactive coin materials according to a
 * colored flag, and reapplies the material when the flag changes.
 */
using UnityEngine;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class UICoinRefreshableItem : UIRefreshableItem
{
    protected bool colored = true;
    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        var img = GetComponent<Image>();
        img.material = colored ? MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.CoinActive) : MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.CoinInactive);
        // Turning the image off and on again after swapping the material makes it redraw with the
        // new one.
        img.enabled = false;
        img.enabled = true;
    }

    public void SetIsColored(bool colored)
    {
        if (this.colored != colored)
        {
            this.colored = colored;
            // Before any theme is set, only the flag is stored.
            if(currentTheme!=null)
            {
                RefreshTheme(currentTheme);
            }
        }
    }
}
