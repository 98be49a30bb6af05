/*
 * Sets the title and title shadow of a coming-soon popup from a given name, and closes it by
 * hiding the object and clearing the global popup flag.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using I2.Loc;

public class UIComingSoonPopup : MonoBehaviour
{
    [SerializeField, Required]
    private Localize localizeTitle;
    [SerializeField, Required]
    private Localize localizeTitleShadow;

    public void Init(string title)
    {
        // Only these two names resolve through world terms; every other name is treated as a
        // screen title.
        if (title == "Universe" || title == "Galaxy")
        {
            localizeTitle.SetTerm(TermManager.GetWorldTerm(title));
            localizeTitleShadow.SetTerm(TermManager.GetWorldTerm(title));
        }
        else
        {
            localizeTitle.SetTerm(TermManager.GetScreenTitleTerm(title));
            localizeTitleShadow.SetTerm(TermManager.GetScreenTitleTerm(title));
        }
    }

    // BUTTONS :

    public void OnCloseButton()
    {
        DisableObject();
    }

    private void DisableObject()
    {
        gameObject.SetActive(false);

        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
