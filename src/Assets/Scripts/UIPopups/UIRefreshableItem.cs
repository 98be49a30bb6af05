/*
 * Base class for themed UI pieces that register with UIManager.RefreshableItemsManager. Start and
 * each Update retry registration until that manager exists, and the initialized flag limits this
 * path to one registration. After that, OnEnable and OnDisable re-register and unregister the
 * item. RefreshThemeMain records the theme before handing it to the subclass.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIRefreshableItem : MonoBehaviour
{
    protected UITheme currentTheme;
    private bool initialized = false;

    protected virtual void Start()
    {
        TryInitialize();
    }

    private void Update()
    {
        TryInitialize();
    }
    private void TryInitialize()
    {
        if (!initialized && UIManager.RefreshableItemsManager != null)
        {
            UIManager.RefreshableItemsManager.RegisterRefreshableItem(this);
            initialized = true;
        }
    }

    /// <summary>
    /// initialized is still false before the first successful registration, so the first OnEnable,
    /// which runs before Start, does nothing here.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (initialized && UIManager.RefreshableItemsManager != null)
        {
            UIManager.RefreshableItemsManager.RegisterRefreshableItem(this);
        }
    }

    protected virtual void OnDisable()
    {
        if (initialized && UIManager.RefreshableItemsManager != null)
        {
            UIManager.RefreshableItemsManager.UnregisterRefreshableItem(this);
        }
    }

    public void RefreshThemeMain(UITheme theme)
    {
        this.currentTheme = theme;
        RefreshTheme(theme);
    }
    public abstract void InitialSetup();
    public abstract void RefreshTheme(UITheme theme);
}
