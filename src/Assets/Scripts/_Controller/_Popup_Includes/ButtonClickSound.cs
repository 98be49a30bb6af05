/*
 * Plays the configured sound type through the SoundManager singleton whenever the Button on the
 * same object is clicked; subclasses can override ClickSound.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonClickSound : MonoBehaviour
{
    [SerializeField]
    private SoundType soundType;
    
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
        SoundManager.Instance.PlaySound(soundType);
    }
}
