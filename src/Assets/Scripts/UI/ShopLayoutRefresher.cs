/*
 * Forces each ratio-dependent shop element to recompute its size, then rebuilds this object's
 * layout at once so the new sizes apply in the same frame.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class ShopLayoutRefresher : MonoBehaviour
{
    [SerializeField]
    [Required]
    private List<RatioRectSize> shopRatioDependentItems;

    public void Init()
    {
        for (int i = 0; i < shopRatioDependentItems.Count; i++)
        {
            shopRatioDependentItems[i].ForceRefresh();
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
