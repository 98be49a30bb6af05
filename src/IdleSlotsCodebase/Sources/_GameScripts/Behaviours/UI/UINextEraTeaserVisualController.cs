/*
 * Shows the theme's next-world teaser sprite in the framed image; InitialSetup does nothing.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UINextEraTeaserVisualController : UIRefreshableItem
{
    [SerializeField, Required] private Image inFrameImage;

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        inFrameImage.sprite = theme.NextWorldTeaserImage;
    }
}
