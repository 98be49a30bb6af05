/*
 * Holds inspector references for a story-note button's normal and pressed states, a 3D click
 * animation controller and an offset object; the class declares no methods.
 */
using UnityEngine;

public class StoryNoteButtonAnimation : MonoBehaviour
{
    [SerializeField]
    private Button3DClickAnimationController button3dAC;

    [SerializeField]
    private GameObject normalState;

    [SerializeField]
    private GameObject pressedState;

    [SerializeField]
    private GameObject onButtonObject;
    private float onButtonObjectPressLocalPosY;
    private float onButtonObjectReleaseLocalPosY;
    [SerializeField]
    private float onButtonObjectOffset = 10;

    private float delayBetweenAnimations = 5f;
}
