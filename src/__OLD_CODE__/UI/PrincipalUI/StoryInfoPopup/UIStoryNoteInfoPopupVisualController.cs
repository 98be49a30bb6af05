/*
 * Fills a story note popup for a building and shows a live 3D preview of it. Init sets the
 * localized title and description, resets the scroll view, raises the static opened event, then
 * points a dedicated camera at the building's screen plane and renders it into a pooled render
 * texture shown in a RawImage. OnCloseButton runs the caller's callback and then DisableObject,
 * which hides the popup, raises the closed event and returns the texture to the pool. Each Init
 * acquires a texture that only the close path releases, so opens and closes must come in pairs.
 */
using I2.Loc;
using IdleCore;
using Sirenix.OdinInspector;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryNoteInfoPopupVisualController : UIRefreshableItem
{
    /// <summary>
    /// Both events start with an empty delegate, so they can be invoked without a null check even
    /// when nobody subscribed.
    /// </summary>
    public static Action<int> onStoryNotePopupOpened = delegate { };
    public static Action<int> onStoryNotePopupClosed = delegate { };

    [SerializeField, Required]
    RawImage modelTexture;
    [SerializeField, Required]
    Image noteBg;
    [SerializeField, Required]
    Image cloudsImage;
    [SerializeField, Required]
    TextMeshProUGUI title;
    [SerializeField, Required]
    TextMeshProUGUI titleShadow;
    [SerializeField, Required]
    TextMeshProUGUI noteText;
    [SerializeField, Required]
    Image exitButtonNormalStateBG;
    [SerializeField, Required]
    Image exitButtonPressedStateBG;
    [SerializeField, Required]
    Image exitButtonBg;
    [SerializeField, Required]
    Image bottomShadowImage;
    [SerializeField, Required]
    TextMeshProUGUI exitButtonText;
    [SerializeField, Required]
    TextMeshProUGUI exitButtonTextShadow;
    [SerializeField, Required]
    Localize localizeDesc;
    [SerializeField, Required]
    Localize localizeTitle;
    [SerializeField, Required]
    ScrollRect scrollRectContent;
    [SerializeField, Required]
    UIScrollRectInput scrollRectInput;
    [SerializeField, Required]
    Camera storyInfoCamera;

    private Action onCloseAction;
    private int buildingID;
    private ScreenPlane plane;
    private RenderTexture modelRenderTexture;

    public void Init(int buildingID, Action onCloseAction = null)
    {
        this.buildingID = buildingID;
        this.onCloseAction = onCloseAction;

        // The building ID is reduced modulo 10 to index the world's visual info, so for example ID
        // 23 reads entry 3; the same index picks the screen plane later.
        BuildingVisualInfo buildingVisualInfo = DBs.BuildingsVisualInfoDB(Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentWorldID()).Infos[buildingID % 10];
        localizeDesc.SetTerm(TermManager.GetDescTermFor(buildingVisualInfo.Name));
        localizeTitle.SetTerm(TermManager.GetTitleTermFor(buildingVisualInfo.Name));

        // Replaces two literal backslashes followed by 'n' and a space with a real newline, then
        // scrolls to the top (1 is the top in normalized scroll position).
        noteText.text = noteText.text.Replace("\\\\n ", "\n");
        scrollRectContent.verticalNormalizedPosition = 1;

        scrollRectInput.Init("SCROLL_INFO_POPUP_HORIZONTAL_POSITION", "SCROLL_INFO_POPUP_VERTICAL_POSITION");

        // Raised before the preview exists, so listeners see the popup opening before its render
        // texture and camera are ready.
        onStoryNotePopupOpened(buildingID);

        TryCreateModelTexture();

        storyInfoCamera.gameObject.SetActive(true);
    }
    public override void InitialSetup()
    {
        cloudsImage.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.CloudsInGarageAndStoryNote);
        noteBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
        exitButtonNormalStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.HeaderMultiBuyButtonColors);
        exitButtonPressedStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.HeaderMultiBuyButtonColors);
    }
    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.StoryNotePopupTitleTextColor;
        noteText.color = theme.StoryNotePopupNoteTextColor;
        exitButtonText.color = theme.StoryNotePopupExitButtonTextColor;
        exitButtonTextShadow.color = theme.StoryNotePopupExitButtonTextShadowColor;
        exitButtonBg.color = theme.StoryNotePopupExitButtonBg;
        bottomShadowImage.color = theme.StoryNotePopupShadowBg;
    }

    public void OnCloseButton()
    {
        onCloseAction?.Invoke();
        DisableObject();
    }

    /// <summary>
    /// Clears the global popup flag outright rather than restoring any earlier value.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
        onStoryNotePopupClosed(buildingID);
        Singleton<RenderTexturesPool>.Instance.Return(modelRenderTexture);
        storyInfoCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the plane camera's pose and projection so the preview frames the building exactly as
    /// the plane does; the background alpha is zeroed so the RawImage shows no backdrop.
    /// </summary>
    private void TryCreateModelTexture()
    {
        plane = Singleton<ScreenElementsController>.Instance.GetPlane(buildingID % 10);
        Vector2Int previewSize = GetPreviewSize();

        modelRenderTexture = Singleton<RenderTexturesPool>.Instance.Acquire(previewSize, "StoryInfoRT");
        storyInfoCamera.backgroundColor = plane.Camera.backgroundColor.ChangeA(0);
        storyInfoCamera.transform.position = plane.Camera.transform.position;
        storyInfoCamera.transform.rotation = plane.Camera.transform.rotation;
        // Writes the source camera's world scale into this camera's local scale.
        storyInfoCamera.transform.localScale = plane.Camera.transform.lossyScale;
        storyInfoCamera.fieldOfView = plane.Camera.fieldOfView;
        storyInfoCamera.farClipPlane = plane.Camera.farClipPlane;
        storyInfoCamera.nearClipPlane = plane.Camera.nearClipPlane;
        storyInfoCamera.depth = plane.Camera.depth;

        storyInfoCamera.targetTexture = modelRenderTexture;
        modelTexture.texture = modelRenderTexture;
    }

    /// <summary>
    /// Matches the preview to the RawImage's aspect at full screen width; for a 400x300 rect on a
    /// 1080-pixel-wide screen, the aspect is 0.75 and the texture is 1080x810.
    /// </summary>
    private Vector2Int GetPreviewSize()
    {
        Vector2 imageSize = modelTexture.GetComponent<RectTransform>().rect.size;
        float imageAspect = imageSize.y / imageSize.x;
        float previewWidth = Screen.width;
        return new Vector2Int((int)previewWidth, (int)(previewWidth * imageAspect));
    }
}
