/*
 * Shows the shop's shining object only while the special element's daily gift is active, checking
 * again once a second while this component is enabled.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;

public class UIShiningEffectShop : MonoBehaviour
{
    [SerializeField, Required] private GameObject shiningObject;
    [SerializeField, Required] private UIShopSpecialElementButtonController uiShopSpecialEmenetButtonControler;

    private void OnEnable()
    {
        StartCoroutine(RefreshCor());
    }

    private void OnDisable()
    {
        // Stopping here keeps a later OnEnable from running a second polling loop.
        StopAllCoroutines();
    }

    private IEnumerator RefreshCor()
    {
        while (true)
        {
            shiningObject.SetActive(uiShopSpecialEmenetButtonControler.IsDailyGiftActive());

            yield return new WaitForSeconds(1);
        }
    }
}
