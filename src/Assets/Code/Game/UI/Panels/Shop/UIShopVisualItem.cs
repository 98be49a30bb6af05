/*
 * Base for shop entries that show a 3D model, rendered by a camera into a pooled render texture
 * that a RawImage displays. OnDisplay activates the item and the camera's parent, then acquires a
 * texture sized from the content rect. OnHide and OnDestroy hand the texture back to the pool and
 * clear the RawImage and camera targets. Because modelRenderTexture is nulled on return, a second
 * return does nothing.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIShopVisualItem : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private RectTransform content;
    [SerializeField]
    [Required]
    private RawImage modelTexture;
    [SerializeField]
    [Required]
    private Camera renderCamera;
    [SerializeField]
    [Required]
    private RectTransform modelTextureRect;

    private RenderTexture modelRenderTexture;

    public void OnDisplay()
    {
        gameObject.SetActive(true);
        renderCamera.transform.parent.gameObject.SetActive(true);
        TryCreateModelTexture();
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
        // The camera is null-checked here because OnHide may run while objects are being torn
        // down.
        if (renderCamera != null)
        {
            renderCamera.transform.parent.gameObject.SetActive(false);
        }
        ReturnModelTexture();
    }

    private void OnDestroy()
    {
        ReturnModelTexture();
    }

    protected void TryCreateModelTexture()
    {
        // The width is about a quarter of the content width minus 20. For example, content 1000
        // wide gives 1000 × 0.265 − 20 = 245 before GetRenderTextureSize converts it.
        Vector2Int size = CommonMethods.GetRenderTextureSize((content.rect.width * 0.265f - 20), modelTextureRect.rect.size.y);
        modelRenderTexture = Singleton<RenderTexturesPool>.Instance.Acquire(size, "shop_item_"+gameObject.name);
        renderCamera.targetTexture = modelRenderTexture;
        modelTexture.texture = modelRenderTexture;
    }

    private void ReturnModelTexture()
    {
        if (modelRenderTexture != null)
        {
            Singleton<RenderTexturesPool>.Instance.Return(modelRenderTexture);
            modelRenderTexture = null;
            modelTexture.texture = null;
            if (renderCamera != null)
            {
                renderCamera.targetTexture = null;
            }
        }
    }
}
