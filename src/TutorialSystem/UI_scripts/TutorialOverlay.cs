/*
 * Shows the tutorial fade and story panel, and can lift one target UI object above the fade with a
 * pointing finger until one of its buttons is clicked. ActivateTutorialForButton stores the
 * target, its parent, its sibling index and the end callback, then shows the fade and the story.
 * When the story's OK flow ends, the target is highlighted, or the overlay closes at once if there
 * is no target. Highlighting leaves an invisible clone in the target's old slot, moves the target
 * under the mask, and copies the clone's position onto it every frame. Close undoes this and calls
 * the end callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Отвечает за показ стрелочки и затемнения на сцене.
/// Стрелочка берется из стадии туториала (он может не указать цель стрелочки, поэтому индикатор выключается) 
/// Затемнение подразумевают, что без цели индикатора всегда будет оно работать.
/// </summary>
public class TutorialOverlay : Singleton<TutorialOverlay>
{
    [SerializeField, Required]
    private GameObject fade;
    
    [SerializeField, Required]
    private RectTransform finger;
    
    [SerializeField, Required]
    private RectTransform mask;
    
    [SerializeField, Required]
    private TutorialOverlayIndicatorController indicator;
    
    [SerializeField, Required]
    private TutorialStoriesController tutorialStoriesController;
    
    [Serializable]
    private class FingerAdditionalOffset
    {
        public TutorialStory story;
        public Vector3 offset;
        public float rotation;
    }

    [SerializeField, Required]
    private List<FingerAdditionalOffset> additionalFingerOffsets;

    [SerializeField]
    private float indicatorDuration = 5f;

    /// <summary>
    /// A null target means the step has only a story, with nothing highlighted.
    /// </summary>
    private GameObject target;
    private Button[] buttons;
    /// <summary>
    /// Saved at activation. MoveTargetToOriginalPlace uses it together with originalTargetParent to
    /// put the target back exactly.
    /// </summary>
    private int targetIndex;
    private Transform originalTargetParent;
    private RectTransform targetMask;

    private TutorialStory currentStory;

    //Клон передаваемого GameObject.
    //Нужен, так как перенос оригинала на другие Transform'ы приводит к сбросу и изменения позиционирования
    private GameObject clone; 
    
    /// <summary>
    /// Close calls this without a null check, so every activation must pass a non-null action.
    /// </summary>
    private Action onEndCallback;
    
    private Action displayTutorialAction;
    private Coroutine followTargetCor;
    /// <summary>
    /// Set only by ShowButtonOnOverlay. It keeps Close from undoing changes that were never made.
    /// </summary>
    private bool isTutorialButtonDisplayed;

    /// <summary>
    /// The overlay counts as open exactly while the fade is active.
    /// </summary>
    public bool IsEnable => fade.activeInHierarchy;

    private bool IsTargetButtonAvailable => target != null;

    protected override void Awakened()
    {
        base.Awakened();
        fade.SetActive(false);
    }

    public void ActivateTutorialIndicator(Action displayTutorialCallback)
    {
        // The indicator shows for indicatorDuration seconds, 5 by default, then calls the given
        // action.
        indicator.DisplayIndicator(indicatorDuration, displayTutorialCallback);
    }

    public void ActivateTutorialForButton(GameObject newTarget, Action onEndCallback, TutorialStory part, RectTransform targetMask = null)
    {
        ///events handlers
        this.onEndCallback = onEndCallback;
        displayTutorialAction = null;
        
        ///social
        currentStory = part;
        
        ///target
        target = newTarget;
        this.targetMask = targetMask;
        if (IsTargetButtonAvailable)
        {
            // Position data is taken before anything moves the target.
            targetIndex = target.transform.GetSiblingIndex();
            originalTargetParent = target.transform.parent;
        }

        DisplayTutorial();
    }

    public void ForceClose()
    {
        // The end callback runs here only if the fade was showing. The indicator and story are
        // hidden either way.
        if (IsEnable)
        {
            Close();
        }

        CloseIndicatorIfVisible();
        tutorialStoriesController.ForceHide();
    }

    public void CloseIndicatorIfVisible()
    {
        indicator.Discard();
    }

    private void DisplayTutorial()
    {
        displayTutorialAction?.Invoke();
        
        ActivateFade();

        tutorialStoriesController.ShowStory(currentStory, OnHideTutorialStoryButton);
    }

    private void CreateClone()
    {
        // The clone goes back at the target's old index under the same parent. Alpha 0 and
        // non-interactive, it keeps the layout slot without being seen or clicked.
        clone = Instantiate(target, originalTargetParent);
        clone.name = "TutorialOverlayCopyObject";
        clone.transform.SetSiblingIndex(targetIndex);

        var cloneCanvas = clone.AddComponent<CanvasGroup>();
        cloneCanvas.alpha = 0;
        cloneCanvas.interactable = false;

        var cloneTransform = clone.GetComponent<RectTransform>();
        cloneTransform.position = target.GetComponent<RectTransform>().position;
    }

    private void RemoveClone()
    {
        Destroy(clone);
        clone = null;
    }

    private void ActivateFade()
    {
        fade.SetActive(true);
    }

    private void DeactivateFade()
    {
        fade.SetActive(false);
    }

    private void AddListenerToTarget()
    {
        // Close is added to every Button under the target, so a click on any of them ends the
        // step. The array is kept so the same listeners can be removed later.
        buttons = target.GetComponentsInChildren<Button>();
            
        foreach (var btn in buttons)
        {
            btn.onClick.AddListener(Close);
        }
    }

    private void RemoveListenerFromTarget()
    {
        foreach (var btn in buttons)
        {
            btn.onClick.RemoveListener(Close);
        }
    }

    private void MoveTargetToOverlay()
    {
        target.transform.SetParent(mask.transform);
    }

    private void MoveTargetToOriginalPlace()
    {
        target.transform.SetParent(originalTargetParent);
        target.transform.SetSiblingIndex(targetIndex);
    }

    private void ActivateFinger()
    {
        // The finger is parented to the target so it moves with it.
        finger.SetParent(target.transform);
        finger.gameObject.SetActive(true);

        var targetRectTransform = target.GetComponent<RectTransform>();
        
        var additionalSettings = additionalFingerOffsets.FirstOrDefault(x => x.story == currentStory);
        var additionalRotation = 0f;
        var additionalPosOffset = Vector3.zero;
        if (additionalSettings != null)
        {
            additionalRotation = additionalSettings.rotation;
            additionalPosOffset = additionalSettings.offset;
        }
        
        // For example, a target 300 wide and a finger 100 high with no extra settings give (100,
        // -50), scaled by 0.7 to (70, -35) from the target's rect center. Settings for the current
        // story are added before scaling, and only the first match is used.
        var upOffset = targetRectTransform.rect.width / 3 + additionalPosOffset.x ;
        var fingerOffset = -(finger.rect.height / 2) + additionalPosOffset.y ;
        finger.rotation = Quaternion.Euler(0,0,additionalRotation);
        finger.localPosition  = targetRectTransform.rect.center + new Vector2(upOffset ,fingerOffset) * 0.7f;
    }

    private void DeactivateFinger()
    {
        // The finger returns under the overlay so it is not left under the target.
        finger.SetParent(transform);
        finger.gameObject.SetActive(false);
    }

    private void SetupMask()
    {
        // With a target mask, the mask copies its position and size. Without one, Mask and Image
        // are turned off so nothing is clipped.
        if (targetMask != null)
        {
            mask.GetComponent<Mask>().enabled = true;
            mask.GetComponent<Image>().enabled = true;
            mask.position = targetMask.position;
            mask.sizeDelta = new Vector2(targetMask.rect.width, targetMask.rect.height);
        }
        else
        {
            mask.GetComponent<Mask>().enabled = false;
            mask.GetComponent<Image>().enabled = false;
        }
    }

    private void DeactivateMask()
    {
    }

    /// <summary>
    /// Passed to the story controller and called once the story panel's hide animation has
    /// finished.
    /// </summary>
    private void OnHideTutorialStoryButton()
    {
        if (IsTargetButtonAvailable)
        {
            ShowButtonOnOverlay();
        }
        else
        {
            Close();
        }
    }

    private void ShowButtonOnOverlay()
    {
        isTutorialButtonDisplayed = true;
        
        SetupMask();

        // The clone must be made while the target still sits in its slot, since the clone copies
        // its index and position.
        CreateClone();
        MoveTargetToOverlay();
        AddListenerToTarget();

        ActivateFinger();

        FollowTarget();
    }

    private void Close()
    {
        DeactivateFade();

        // Following stops before the target is moved back, so the coroutine cannot overwrite its
        // restored position. The clone is destroyed last.
        if (IsTargetButtonAvailable && isTutorialButtonDisplayed)
        {
            StopFollowTarget();
            MoveTargetToOriginalPlace();
            DeactivateMask();
            RemoveListenerFromTarget();
            DeactivateFinger();

            RemoveClone();
        }

        isTutorialButtonDisplayed = false;
        // Runs on every close, whether or not a target was highlighted.
        onEndCallback();
    }

    private void FollowTarget()
    {
        followTargetCor = StartCoroutine(FollowTargetCor());
    }
    
    private void StopFollowTarget()
    {
        // Reached only from Close after ShowButtonOnOverlay, so the coroutine exists.
        StopCoroutine(followTargetCor);
        followTargetCor = null;
    }
    
    private IEnumerator FollowTargetCor()
    {
        while (true)
        {
            // Copying the clone's position each frame keeps the lifted target over its old slot
            // while the layout moves.
            target.GetComponent<RectTransform>().position = clone.GetComponent<RectTransform>().position;
            yield return null;
        }
    }
}
