/*
 * Holds one in-app product, set in the inspector or through SetProduct, and hands it to the in-app
 * manager when the buy button is clicked.
 */
using UnityEngine;

public class InAppItemController : MonoBehaviour
{
    [SerializeField] InAppProduct product;

    public void SetProduct(InAppProduct product) => this.product = product;

    public void OnBuyInappButtonClicked()
    {
        InAppManager.Instance.BuyProduct(product);
    }
}
