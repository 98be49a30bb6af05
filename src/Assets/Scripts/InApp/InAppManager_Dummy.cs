/*
 * A simulated backend used in the editor or in dummy mode. Awake builds dollar-prefixed prices
 * from the database. A purchase shows the loading popup, waits loadingTime seconds, and then
 * randomly succeeds or fails based on successProbability. A success grants the product, raises the
 * purchase event and shows the success popup; a failure shows an Unknown failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManager_Dummy : InAppManager_Base
{
    [SerializeField] private float loadingTime = 1f;
    [Range(0f, 1f)]
    [SerializeField] private float successProbability = 0.75f;

    private void Awake()
    {
        DownloadLocalizedPrices();
    }

    public override void BuyProduct(InAppProduct product)
    {
        // The purchase runs as a coroutine on this component, so it stops if the object is
        // disabled or destroyed mid-wait.
        StartCoroutine(BuyProductSimulation(product));
    }

    public override bool RestorePurchases()
    {
        // Restoring is not simulated. Returning false tells callers that no restore was started.
        return false;
    }

    private IEnumerator BuyProductSimulation(InAppProduct product)
    {
        ui.ShowInAppLoadingPopup();

        yield return new WaitForSeconds(loadingTime);

        var success = CommonMethods.RandomBool(successProbability);

        ui.RefreshVisual(product);

        if (success)
        {
            // Simulated purchases are never restores, so the success popup is always shown here.
            var isRestoring = false;

            InAppGranter.GrantInApp(product, isRestoring);

            OnProductBought(product, isRestoring);

            if (isRestoring == false)
            {
                ui.ShowSuccessPopup(product);
            }
        }
        else
        {
            ui.ShowFailurePopup(PurchaseFailureReason.Unknown);
        }
    }

    private void DownloadLocalizedPrices()
    {
        localizedPrices = new Dictionary<InAppProduct, string>();

        foreach (var productInfo in DBs.InAppDB.InAppInfos)
        {
            // Dictionary.Add throws if two database entries share the same product.
            localizedPrices.Add(productInfo.Product, "$ " + CommonMethods.GetPriceAsStringWith99(productInfo.Price));
        }
    }
}
