/*
 * Plays the generic button sound on every click of the Button on this GameObject; subclasses can
 * override ClickSound to play something else.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClickSound_BackButtonInGameplay : MonoBehaviour
{
    private Button btn;

    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            ClickSound();
        });
    }

    protected virtual void ClickSound()
    {
        SoundManager.Instance.PlaySound(SoundType.GenericButton);
    }
}
