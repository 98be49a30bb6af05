/*
 * Turns mouse or first-touch input into horizontal or vertical drags for up to two ScrollRects.
 * Update tracks the press and waits until the pointer moves past a pixel threshold. It then locks
 * the gesture to one axis, chosen from its direction and the input rect where the press began.
 * With default input logic, the ScrollRect is positioned directly, stretches like rubber past its
 * ends and gets an averaged fling velocity on release; subclasses override virtual hooks for each
 * phase. Init must run before the coroutine started in OnEnable resumes a frame later, because it
 * uses the ScrollData objects that Init builds.
 */
using System;
using System.Collections;
using Sirenix.OdinInspector;
using Supyrb;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollRectInput : MonoBehaviour
{
    [SerializeField] private UIScrollRectInputBlocker inputBlocker;
    
    [SerializeField] private UIScrollRectInputInfo horizontalInfo;
    [SerializeField] private UIScrollRectInputInfo verticalInfo;

    /// <summary>
    /// Raised after every drag frame on an enabled axis, alongside scroll.onValueChanged.
    /// </summary>
    public Action OnPositionChanged = delegate { };
    
    /// <summary>
    /// Number of recent frame velocities averaged into the release fling.
    /// </summary>
    private const int lastFramesCount = 3;
    
    private bool initialized;
    private bool wasFirstUpdate;
    
    private Canvas canvas;
    private RectTransform canvasRT;

    private bool wasPointerDown;
    
    private bool isDragging;
    private DragType dragType;
    private Vector2 startDragPointerPosition;
    private Vector2 startTrueDragRectPointerPosition;
    /// <summary>
    /// Rubber-band offsets are measured from this position, captured when the gesture becomes a
    /// real drag.
    /// </summary>
    private Vector2 startTrueDragNormalizedPointerPosition;
    private Vector2 endDragPointerPosition = Vector2.zero;

    private Vector2 lastNormalizedPointerPosition;
    
    /// <summary>
    /// Newest velocity sits at index 0; null slots have not been filled since the last clear, and
    /// GetVelocity skips them.
    /// </summary>
    private Vector2?[] lastFrameVelocities = new Vector2?[lastFramesCount];

    /// <summary>
    /// Minimum pointer travel in screen pixels before a press becomes a drag.
    /// </summary>
    private float threshold;

    protected ScrollData HorizontalData => horizontalData;
    protected ScrollData VerticalData => verticalData;

    protected Vector2 StartTrueDragRectPointerPosition => startTrueDragRectPointerPosition;
    protected Vector2 StartTrueDragNormalizedPointerPosition => startTrueDragNormalizedPointerPosition;

    private ScrollData horizontalData;
    private ScrollData verticalData;
    protected ScrollRect scroll;

    private bool isEnabled = true;
    public bool IsEnabled
    {
        get => isEnabled;
        set
        {
            // Clearing the velocities and the press flag makes the next held frame count as a
            // fresh press, so no fling or drag carries over the toggle.
            isEnabled = value;
            ClearVelocities();
            wasPointerDown = false;
        }
    }

    public bool WasPointerDown => wasPointerDown;

    public virtual void Init(string horizontalRememberKey, string verticalRememberKey)
    {
        // This component must sit on the same GameObject, and the root transform must carry the
        // Canvas.
        scroll = GetComponent<UIScrollRectDisabledUnityInput>();
        
        canvas = transform.root.GetComponent<Canvas>();
        canvasRT = canvas.GetComponent<RectTransform>();

        // Both axes are always built; each info's support flag decides whether that axis reacts.
        horizontalData = new ScrollData(
            ScrollType.Horizontal,
            horizontalInfo.IsSupported,
            horizontalInfo,
            transform,
            horizontalRememberKey);
        
        verticalData = new ScrollData(
            ScrollType.Vertical,
            verticalInfo.IsSupported,
            verticalInfo,
            transform,
            verticalRememberKey);
        
        threshold = AdaptingEventSystemDragThreshold.GetThreshold();

        // Seeds the velocity baseline so the first SaveVelocity measures from a real position.
        lastNormalizedPointerPosition = GetNormalizedPointerPosition();
        
        ClearVelocities();
    }

    /// <summary>
    /// Writes the value under both axes' prefs keys without moving anything, so it takes effect
    /// only when a restore reads it. On remembered axes, Update's per-frame save overwrites the key
    /// with the current position.
    /// </summary>
    public void SetScrollNormalizedPosition(float value)
    {
        horizontalData.SetNormalizedPositionForce(value);
        verticalData.SetNormalizedPositionForce(value);
    }

    private void OnEnable()
    {
        // Restoring is put off by a frame so layout sizes can settle first.
        StartCoroutine(SecondInitCor());
    }

    private void OnDisable()
    {
        wasPointerDown = false;
    }

    private IEnumerator SecondInitCor()
    {
        // Forcing canvas updates before and after the restore makes content sizes current when the
        // position is applied, and lays out the result at once.
        Canvas.ForceUpdateCanvases();
        yield return null;
        
        horizontalData.RestoreRememberedPositionIfNeeded();
        verticalData.RestoreRememberedPositionIfNeeded();
        
        Canvas.ForceUpdateCanvases();
        
        // Update ignores all input until this is set.
        initialized = true;
    }

    private void Update()
    {
        // Without a blocker, scrolling is always allowed.
        bool isScrollingPossible = inputBlocker != null ? inputBlocker.IsScrollingPossible : true;

        if (initialized && isEnabled && isScrollingPossible)
        {
            if (!wasFirstUpdate)
            {
                // A second restore on the first active frame reapplies the stored position after
                // any layout change since the coroutine ran.
                horizontalData.RestoreRememberedPositionIfNeeded();
                verticalData.RestoreRememberedPositionIfNeeded();
                
                wasFirstUpdate = true;
            }
                
            bool isPointerDown = IsPointerDown();
            Vector2 currPointerPos = GetPointerPosition();
            Vector2 currNormalizedPointerPos = GetNormalizedPointerPosition();
            Vector2 currRectPointerPos = GetRectPointerPosition();
            
            // These flags describe where the pointer is in this frame; at press start they are
            // copied into each ScrollData as the record of where the press began.
            bool wasStartPointerPositionInInputRectHorizontal = IsInputInRect(currRectPointerPos, HorizontalData);
            bool wasStartPointerPositionInInputRectVertical = IsInputInRect(currRectPointerPos, VerticalData);
            bool wasStartPointerPositionInInputRect = wasStartPointerPositionInInputRectHorizontal || wasStartPointerPositionInInputRectVertical;


            if (isPointerDown)
            {
                if (!wasPointerDown)
                {
                    // Only a press that starts inside an input rect resets the drag start and the
                    // velocity history.
                    if (wasStartPointerPositionInInputRect)
                    {
                        horizontalData.wasStartPointerPositionInInputRect = wasStartPointerPositionInInputRectHorizontal;
                        verticalData.wasStartPointerPositionInInputRect = wasStartPointerPositionInInputRectVertical;
                        
                        startDragPointerPosition = currPointerPos;

                        lastNormalizedPointerPosition = GetNormalizedPointerPosition();
                        ClearVelocities();
                    }
                }
                else
                {
                    // Velocity is sampled before the baseline is updated, because SaveVelocity
                    // measures from lastNormalizedPointerPosition.
                    SaveVelocity();
                    lastNormalizedPointerPosition = GetNormalizedPointerPosition();
                }
            }
            
            
            
            if (isPointerDown)
            {
                if (isDragging)
                {
                    if (dragType == DragType.Horizontal)
                    {
                        OnDrag(horizontalData, currNormalizedPointerPos, currRectPointerPos);
                    }
                    else if (dragType == DragType.Vertical)
                    {
                        OnDrag(verticalData, currNormalizedPointerPos, currRectPointerPos);
                    }
                }
            }

            // Including wasPointerDown lets the release frame still be classified.
            if (isPointerDown || wasPointerDown)
            {
                if (!isDragging)
                {
                    if (wasStartPointerPositionInInputRect)
                    {
                        Vector2 pointerDelta = currPointerPos - startDragPointerPosition;
                        // Magnitude is never below |x|, so this works out to the distance moved.
                        float deltaPixels = Mathf.Max(Mathf.Abs(pointerDelta.x), Mathf.Abs(pointerDelta.magnitude));
                        // Ratio of horizontal to vertical travel: 30 px right and 10 px up gives
                        // 3, which is horizontal, and 10 right with 30 up gives 0.33, which is
                        // vertical. A zero y gives infinity, which counts as horizontal.
                        float direction = Mathf.Abs(pointerDelta.x / pointerDelta.y);
                        
                        if (deltaPixels >= threshold)
                        {
                            // Set even when no axis matches, so an Invalid gesture is not
                            // reclassified until release.
                            isDragging = true;
                            
                            const float sensitivity = 1f;
                            
                            // The axis also needs the press to have begun in that axis's rect; a
                            // horizontal swipe begun only in the vertical rect becomes Invalid.
                            if (direction >= sensitivity && horizontalData.wasStartPointerPositionInInputRect)
                            {
                                dragType = DragType.Horizontal;
                                
                                OnStartTrueDrag();

                                OnBeginDrag(horizontalData);
                            }
                            else if (direction < 1f / sensitivity && verticalData.wasStartPointerPositionInInputRect)
                            {
                                dragType = DragType.Vertical;
                                
                                OnStartTrueDrag();
                                
                                OnBeginDrag(verticalData);
                            }
                            else
                            {
                                dragType = DragType.Invalid;
                            }
                        }
                    }
                }
            }


            if (!isPointerDown)
            {
                // Invalid drags end silently; a locked axis gets its end callbacks, which apply
                // the fling.
                if (isDragging)
                {
                    isDragging = false;

                    if (dragType == DragType.Horizontal)
                    {
                        OnEndDrag(horizontalData);
                    }
                    else if (dragType == DragType.Vertical)
                    {
                        OnEndDrag(verticalData);
                    }
                }
            }
            
            wasPointerDown = isPointerDown;

            // Remembered axes store their current position on every active frame.
            horizontalData.SaveInputPositionToPrefsIfNeeded();
            verticalData.SaveInputPositionToPrefsIfNeeded();
        }
        else
        {
            // Blocked or disabled frames drop the press, so a later frame starts a new one.
            wasPointerDown = false;
        }
    }

    private void OnBeginDrag(ScrollData scrollData)
    {
        // Default logic runs before the subclass hook; a disabled axis gets neither.
        if (scrollData.IsEnabled())
        {
            if (scrollData.info.HasDefaultInputLogic)
            {
                OnBeginDragDefaultInput(scrollData);
            }
            
            OnBeginDragCallback(scrollData);
        }
    }

    private void OnDrag(ScrollData scrollData, Vector2 normalizedPointerPos, Vector2 rectPointerPos)
    {
        if (scrollData.IsEnabled())
        {
            if (scrollData.info.HasDefaultInputLogic)
            {
                OnDragDefaultInput(scrollData, normalizedPointerPos, rectPointerPos);
            }
            
            OnDragCallback(scrollData, normalizedPointerPos, rectPointerPos);
            
            OnPositionChanged();
            // The rect-space pointer position is passed as the value.
            scroll.onValueChanged.Invoke(rectPointerPos);
        }
    }

    private void OnEndDrag(ScrollData scrollData)
    {
        if (scrollData.IsEnabled())
        {
            if (scrollData.info.HasDefaultInputLogic)
            {
                OnEndDragDefaultInput(scrollData);
            }
            
            OnEndDragCallback(scrollData);
        }
    }

    private void OnBeginDragCallback(ScrollData scrollData)
    {
        if (scrollData.scrollType == ScrollType.Horizontal)
        {
            OnBeginHorizontalDragAction();
        }
        else if (scrollData.scrollType == ScrollType.Vertical)
        {
            OnBeginVerticalDragAction();
        }
    }

    private void OnDragCallback(ScrollData scrollData, Vector2 normalizedPointerPos, Vector2 rectPointerPos)
    {
        if (scrollData.scrollType == ScrollType.Horizontal)
        {
            OnHorizontalDragAction(normalizedPointerPos, rectPointerPos);
        }
        else if (scrollData.scrollType == ScrollType.Vertical)
        {
            OnVerticalDragAction(normalizedPointerPos, rectPointerPos);
        }
    }

    private void OnEndDragCallback(ScrollData scrollData)
    {
        if (scrollData.scrollType == ScrollType.Horizontal)
        {
            OnEndHorizontalDragAction();
        }
        else if (scrollData.scrollType == ScrollType.Vertical)
        {
            OnEndVerticalDragAction();
        }
    }
    
    /// <summary>
    /// Empty hooks for subclasses, called after the default logic in the same frame.
    /// </summary>
    protected virtual void OnBeginHorizontalDragAction()
    {
        
    }
    
    protected virtual void OnHorizontalDragAction(Vector2 normalizedPointerPos, Vector2 rectPointerPos)
    {
        
    }

    protected virtual void OnEndHorizontalDragAction()
    {
        
    }

    protected virtual void OnBeginVerticalDragAction()
    {
        
    }
    
    protected virtual void OnVerticalDragAction(Vector2 normalizedPointerPos, Vector2 rectPointerPos)
    {
        
    }
    
    protected virtual void OnEndVerticalDragAction()
    {
        
    }

    private void OnBeginDragDefaultInput(ScrollData data)
    {
        
    }

    private void OnDragDefaultInput(ScrollData data, Vector2 normalizedPointerPos, Vector2 rectPointerPos)
    {
        float normalizedScrollOffset = GetNormalizedScrollOffset(
            startTrueDragNormalizedPointerPosition, 
            normalizedPointerPos,
            data);
        
        // The pointer offset is subtracted from the normalized position saved at drag start.
        float startSNPAndScrollOffsetDiff = data.startNormalizedPosition - normalizedScrollOffset;

        float finalNormalizedScrollOffset;
        const float sizeFactor = 1f / 3f;

        // Past either end the excess is cut to a third, which gives resistance: a diff of 1.3
        // becomes 1.1 and -0.3 becomes -0.1, while values in 0 to 1 pass through.
        if (startSNPAndScrollOffsetDiff > 1f)
        {
            float pixelsOutOfEnd = startSNPAndScrollOffsetDiff - 1f;
            float rubberPixelsOutOfEnd = 1f + pixelsOutOfEnd * sizeFactor;
            finalNormalizedScrollOffset = rubberPixelsOutOfEnd;
        }
        else if (startSNPAndScrollOffsetDiff < 0f)
        {
            float pixelsOutOfEnd = -startSNPAndScrollOffsetDiff;
            float rubberPixelsOutOfEnd = pixelsOutOfEnd * sizeFactor;
            finalNormalizedScrollOffset = -rubberPixelsOutOfEnd;
        }
        else
        {
            finalNormalizedScrollOffset = startSNPAndScrollOffsetDiff;
        }

        if (data.scrollType == ScrollType.Horizontal)
        {
            data.info.ScrollRect.horizontalNormalizedPosition = finalNormalizedScrollOffset;
        }
        else
        {
            data.info.ScrollRect.verticalNormalizedPosition = finalNormalizedScrollOffset;
        }
        
        // The ScrollRect stays disabled while dragged, so it does not apply its own movement or
        // elasticity over the positions set here; OnEndDragDefaultInput turns it back on.
        data.info.ScrollRect.enabled = false;
    }
    
    private void OnEndDragDefaultInput(ScrollData data)
    {
        // The averaged recent velocity on the dragged axis becomes the ScrollRect's inertia once
        // it is re-enabled.
        data.info.ScrollRect.velocity = data.scrollType == ScrollType.Horizontal
            ? new Vector2(GetVelocity(data.scrollType), 0f)
            : new Vector2(0f, GetVelocity(data.scrollType));

        data.info.ScrollRect.enabled = true;
    }

    private void OnStartTrueDrag()
    {
        // Measuring from here rather than from the press point keeps the threshold distance from
        // jumping the content.
        startTrueDragRectPointerPosition = GetRectPointerPosition();
        startTrueDragNormalizedPointerPosition = GetNormalizedPointerPosition();
        
        horizontalData.SaveStartNormalizedPosition();
        verticalData.SaveStartNormalizedPosition();
    }

    private bool IsPointerDown()
    {
        // Any touch counts as down, even with no mouse button held.
        return Input.GetMouseButton(0) || Input.touchCount > 0;
    }

    private Vector2 GetPointerPosition()
    {
        // The first touch wins over the mouse, and the result is also kept in
        // endDragPointerPosition.
        if (Input.touchCount > 0)
        {
            endDragPointerPosition = Input.GetTouch(0).position;
        }
        else
        {
            endDragPointerPosition = Input.mousePosition;
        }

        return endDragPointerPosition;
    }

    private Vector2 GetNormalizedPointerPosition()
    {
        var pointerPosition = GetPointerPosition();
        // Converts to screen fractions: a pointer at (540, 960) on a 1080x1920 screen gives (0.5,
        // 0.5).
        pointerPosition.x /= Screen.width;
        pointerPosition.y /= Screen.height;

        return pointerPosition;
    }

    private Vector2 GetRectPointerPosition()
    {
        // Converts screen pixels with the same factors that IsInputInRect applies to the rect
        // corner, so both are compared in one space.
        return GetPointerPosition().Multiply(GetScaleFactor()) / canvas.scaleFactor;
    }
    
    private float GetNormalizedScrollOffset(Vector2 startPosition, Vector2 endPosition, ScrollData scrollData)
    {
        if (scrollData.scrollType == ScrollType.Horizontal)
        {
            // Screen-fraction travel times canvas width gives canvas units, and dividing by how
            // far the content can travel normalizes it. Example: 0.1 of the screen on a 1080-wide
            // canvas is 108, and with content 2000 and view 1000 that is 0.108, which is then
            // scaled by GetScaleFactor.
            float offsetX = (endPosition.x - startPosition.x) * canvasRT.rect.width;

            float differenceX = scrollData.info.ScrollRect.content.rect.width - scrollData.GetInputRT().rect.width;
            float normalizedOffsetX = (offsetX / differenceX) * GetScaleFactor().x;

            return normalizedOffsetX;
        }
        
        if (scrollData.scrollType == ScrollType.Vertical)
        {
            float offsetY = (endPosition.y - startPosition.y) * canvasRT.rect.height;

            float differenceY = scrollData.info.ScrollRect.content.rect.height - scrollData.GetInputRT().rect.height;
            float normalizedOffsetY = (offsetY / differenceY) * GetScaleFactor().y;

            return normalizedOffsetY;
        }

        return 0f;
    }

    private void SaveVelocity()
    {
        Vector2 delta = GetNormalizedPointerPosition() - lastNormalizedPointerPosition;
        // Per-second speed in canvas units, scaled the same way as the scroll offset.
        Vector2 velocity = (delta / Time.deltaTime).Multiply(canvasRT.rect.size);
        velocity.x *= GetScaleFactor().x;
        velocity.y *= GetScaleFactor().y;
        
        // Moves older samples down a slot and drops the oldest.
        for (int i = lastFramesCount - 1; i >= 1; i--)
        {
            lastFrameVelocities[i] = lastFrameVelocities[i - 1];
        }

        lastFrameVelocities[0] = velocity;
    }

    private void ClearVelocities()
    {
        for (int i = 0; i < lastFramesCount; i++)
        {
            lastFrameVelocities[i] = null;
        }
    }
    
    private float GetVelocity(ScrollType scrollType)
    {
        // Averages only the filled slots on the requested axis: samples 300, 600 and null give
        // 450, and with no samples it returns 0, so there is no fling.
        int velocitiesCount = 0;
        float velocity = 0;
        
        foreach (var value in lastFrameVelocities)
        {
            if (value != null)
            {
                if (scrollType == ScrollType.Horizontal)
                {
                    velocity += value.Value.x;
                }
                else if (scrollType == ScrollType.Vertical)
                {
                    velocity += value.Value.y;
                }

                velocitiesCount++;
            }
        }
        
        if (velocitiesCount > 0)
        {
            return velocity / velocitiesCount;
        }
        else
        {
            return 0f;
        }
    }

    private bool IsInputInRect(Vector2 pointerRectPosition, ScrollData scrollData)
    {
        RectTransform rect = scrollData.GetInputRT();
        var objCorners = new Vector3[4];
        rect.GetWorldCorners(objCorners);
        // GetWorldCorners fills the bottom-left corner first, so this is the rect's minimum
        // corner.
        Vector3 leftCorner = objCorners[0];

        // The max corner adds the rect's local size to the converted min corner.
        return Rect.MinMaxRect(leftCorner.Multiply(GetScaleFactor()).x / canvas.scaleFactor,
                leftCorner.Multiply(GetScaleFactor()).y / canvas.scaleFactor,
                rect.rect.size.x + leftCorner.Multiply(GetScaleFactor()).x / canvas.scaleFactor,
                rect.rect.size.y + leftCorner.Multiply(GetScaleFactor()).y / canvas.scaleFactor)
            .Contains(pointerRectPosition);
    }

    private Vector3 GetScaleFactor()
    {
        // Per-axis ratio of the canvas scale to this object's world scale, used to bring screen
        // and world values into the same space.
        return new Vector3(canvas.scaleFactor / transform.lossyScale.x,
            canvas.scaleFactor / transform.lossyScale.y,
            canvas.scaleFactor / transform.lossyScale.z);
    }

    protected enum ScrollType
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Per-axis state for one ScrollRect: the start position for rubber-band drags, the press-start
    /// flag and the prefs key for the remembered position.
    /// </summary>
    protected class ScrollData
    {
        
        public ScrollData(ScrollType scrollType, bool enabled, UIScrollRectInputInfo info,
            Transform selfTransform, string rememberPositionKey)
        {
            this.scrollType = scrollType;
            // Init passes info.IsSupported here, so IsEnabled matches that flag unless enabled is
            // changed later.
            this.enabled = enabled;
            startNormalizedPosition = 0f;
            wasStartPointerPositionInInputRect = false;
            this.info = info;
            selfRT = selfTransform.GetComponent<RectTransform>();
            this.rememberPositionKey = rememberPositionKey;

            // Restores in the constructor, and again later on enable.
            RestoreRememberedPositionIfNeeded();
        }

        public bool IsEnabled()
        {
            return enabled && info.IsSupported;
        }

        public void SaveStartNormalizedPosition()
        {
            // Only default-logic axes need the start position, since only they are positioned from
            // it.
            if (info.IsSupported && info.HasDefaultInputLogic)
            {
                startNormalizedPosition = GetNormalizedScrollRectPosition();
            }
        }

        private float GetNormalizedScrollRectPosition()
        {
            if (scrollType == ScrollType.Horizontal)
            {
                return info.ScrollRect.normalizedPosition.x;
            }
            
            if(scrollType == ScrollType.Vertical)
            {
                return info.ScrollRect.normalizedPosition.y;
            }
            
            Debug.LogError("Wrong scroll type");
            
            return 0f;
        }
        
        private void SetNormalizedScrollRectPosition(float value)
        {
            // Clamped just inside 0 to 1, so a stored 1 is applied as 0.999 and 0 as 0.001.
            value = Mathf.Clamp(value, 0.001f, 0.999f);
            
            if (scrollType == ScrollType.Horizontal)
            {
                info.ScrollRect.normalizedPosition = info.ScrollRect.normalizedPosition.ChangeX(value);
            }
            else if (scrollType == ScrollType.Vertical)
            {
                info.ScrollRect.normalizedPosition = info.ScrollRect.normalizedPosition.ChangeY(value);
            }
            else
            {
                Debug.LogError("Wrong scroll type");
            }
        }

        public RectTransform GetInputRT()
        {
            if (info.HasCustomInputRect)
            {
                return info.CustomInputRT;
            }

            return selfRT;
        }

        public void SaveInputPositionToPrefsIfNeeded()
        {
            // Skipped unless the axis is supported, uses default logic and has RememberPosition
            // set.
            if (ShouldRememberPosition())
            {
                string key = GetRememberPositionPrefsKey();
                float pos = GetNormalizedScrollRectPosition();
                
                PlayerPrefs.SetFloat(key, pos);
            }
        }

        public void SetNormalizedPositionForce(float value)
        {
            // Writes regardless of ShouldRememberPosition.
            string key = GetRememberPositionPrefsKey();
            PlayerPrefs.SetFloat(key, value);
        }

        public void RestoreRememberedPositionIfNeeded()
        {
            if (ShouldRememberPosition())
            {
                string key = GetRememberPositionPrefsKey();
                // A missing key reads as 1, which is the top of a vertical ScrollRect and the
                // right end of a horizontal one.
                float pos = PlayerPrefs.GetFloat(key, 1f);

                // Zeroing velocity keeps leftover inertia from moving the content off the restored
                // position.
                info.ScrollRect.velocity = Vector2.zero;
                
                SetNormalizedScrollRectPosition(pos);
            }
        }

        private bool ShouldRememberPosition()
        {
            return info.IsSupported && info.HasDefaultInputLogic && info.RememberPosition;
        }
        
        private string GetRememberPositionPrefsKey()
        {
            // The key "A" on the vertical axis gives "UIScrollRectInput.A.Vertical", so the two
            // axes never share a key.
            return $"UIScrollRectInput.{rememberPositionKey}.{scrollType.ToString()}";
        }

        public ScrollType scrollType;
        public bool enabled;
        public float startNormalizedPosition;
        public bool wasStartPointerPositionInInputRect;
        public UIScrollRectInputInfo info;
        private RectTransform selfRT;
        private String rememberPositionKey;
    }
}
