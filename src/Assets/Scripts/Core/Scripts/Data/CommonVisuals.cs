/*
 * A shared asset with a locked-building color, a text color and two icons behind read-only
 * properties, plus a public animation curve.
 */
using UnityEngine;

public class CommonVisuals : ScriptableObject
{
    [SerializeField]
    private Color lockedBuildingIcon;
    [SerializeField]
    private Color textColor;

    [SerializeField]
    private Sprite movieIcon;
    [SerializeField]
    private Sprite giftIcon;

    public Color LockedBuildingIcon { get { return lockedBuildingIcon; } }
    public Color TextColor { get { return textColor; } }
    public Sprite MovieIcon { get { return movieIcon; } }
    public Sprite GiftIcon { get { return giftIcon; } }

    /// <summary>
    /// This is a public field, not a getter, so any caller can replace or edit the curve held by
    /// the shared asset.
    /// </summary>
    public AnimationCurve autoScrollCurve;
}
