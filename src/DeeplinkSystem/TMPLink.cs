/*
 * Opens a URL when the user clicks a link inside a TextMeshPro text. It finds the link tag under
 * the pointer and first compares its ID with the names of the enabled common links. Those map to
 * the privacy and terms URLs from RV.RV or to platform-specific store help pages. It then checks
 * the inspector-defined custom ID/URL pairs, and logs an error when nothing matches.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class TMPLink : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Member names are compared as text with link tag IDs, so renaming a member breaks every text
    /// that uses the old ID.
    /// </summary>
    public enum LinkEnum
    {
        privacy_policy,
        terms_of_service,
        sub_info,
        support,
    }

    [SerializeField]
    [Required]
    private TextMeshProUGUI m_TextMeshPro;

    /// <summary>
    /// Only enum values listed here are recognised; an ID matching an unlisted member falls through
    /// to the custom links.
    /// </summary>
    [SerializeField]
    private System.Collections.Generic.List<LinkEnum> supportedCommonLinks;

    [SerializeField]
    private System.Collections.Generic.List<Link> customLinks;

    [System.Serializable]
    private class Link
    {
        public string linkID;
        public string link;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A null camera suits a screen-space overlay canvas; the result is -1 when the pointer is
        // over no link.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(m_TextMeshPro, Input.mousePosition, null);

        if (linkIndex != -1) // was a link clicked?
        {
            TMP_LinkInfo linkInfo = m_TextMeshPro.textInfo.linkInfo[linkIndex];

            foreach(LinkEnum link in supportedCommonLinks)
            {
                if(link.ToString() == linkInfo.GetLinkID())
                {
                    switch (link)
                    {
                        case LinkEnum.privacy_policy:
                            Application.OpenURL(RV.RV.PrivacyPolicyUrl);
                            break;
                        case LinkEnum.terms_of_service:
                            Application.OpenURL(RV.RV.TermsOfServiceUrl);
                            break;
                        case LinkEnum.sub_info:
                            Application.OpenURL(PlatformRecognition.IsIOSMobile ? "https://support.apple.com/HT202039" : "https://support.google.com/googleplay/answer/70184819/");
                            break;
                        case LinkEnum.support:
                            Application.OpenURL(PlatformRecognition.IsIOSMobile ? "https://getsupport.apple.com/" : "https://support.google.com/googleplay/");
                            break;
                        default:
                            Debug.LogError("Not supported common link!");
                            break;
                    }

                    return;
                }
            }

            // Searched only after the common links, so a custom entry reusing a listed common ID
            // is never reached; the first matching entry wins.
            foreach (Link link in customLinks)
            {
                if(link.linkID == linkInfo.GetLinkID())
                {
                    Application.OpenURL(link.link);
                    return;
                }
            }

            Debug.LogError($"Not supported linkID \"{ linkInfo.GetLinkID()}\"");
        }
    }
}
