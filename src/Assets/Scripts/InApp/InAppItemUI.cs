/*
 * A shop item component that buys its serialized product through the active purchase manager. It
 * subscribes to the purchase event while enabled, so it can refresh whenever any product is
 * bought, and it refreshes once on each enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppItemUI : MonoBehaviour
{
    [SerializeField] InAppProduct product;
    [SerializeField] TMPro.TextMeshProUGUI priceText;
    [SerializeField] TMPro.TextMeshProUGUI coinsAmountText;

    [SerializeField] List<GameObject> objectsToEnableWhenAvailable;
    [SerializeField] List<GameObject> objectsToEnableWhenUnavailable;

    private void OnEnable()
    {
        // InAppManager.Instance must already be set by InAppManager's Awake, or this throws when
        // the item is enabled.
        InAppManager.Instance.RegisterToOnProductBought(Refresh);

        Refresh();
    }

    private void OnDisable()
    {
        // Unsubscribing with the same method group removes the handler, because delegate equality
        // compares target and method.
        InAppManager.Instance.UnregisterFromOnProductBought(Refresh);
    }

    /// <summary>
    /// This overload matches the purchase event's (product, isRestoring) signature and ignores both
    /// arguments.
    /// </summary>
    private void Refresh(InAppProduct boughtProduct, bool isRestoring)
    {
        Refresh();

    }

    private void Refresh()
    {
    }

    public void OnBuyButtonClicked()
    {
        InAppManager.Instance.BuyProduct(product);
    }
}
