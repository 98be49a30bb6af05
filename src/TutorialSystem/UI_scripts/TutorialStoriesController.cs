/*
 * Maps each TutorialStory value to its UITutorialStory holder and shows one at a time. When an OK
 * callback is given, the holder's button is shown. Clicking it starts the hide animation, and the
 * callback runs only when that animation ends. ForceHide clears the callback first, so a forced
 * hide never fires it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

public class TutorialStoriesController : MonoBehaviour
{
    [Serializable]
    private class Story
    {
        public TutorialStory story;
        public UITutorialStory holder;
    }

    [SerializeField]
    private List<Story> stories;

    private Story currenetStory;

    private Action onStoryButtonClickCallback;

    public void ShowStory(TutorialStory type, Action onOKButton = null)
    {
        // The first entry for the story type is used, so later duplicates are ignored.
        currenetStory = stories.FirstOrDefault(x => x.story == type);

        currenetStory.holder.Show();

        onStoryButtonClickCallback = onOKButton;

        if (onStoryButtonClickCallback != null)
        {
            currenetStory.holder.ShowButton(OnStoryButtonClick);
        }
    }

    [Button]
    public void DebugShow()
    {
        ShowStory(TutorialStory.BuyBuilding);
    }

    public void Hide()
    {
        currenetStory.holder.Hide(OnStoryHideEnd);
        // The reference is cleared right away while the hide animation keeps playing.
        currenetStory = null;
    }

    public void ForceHide()
    {
        onStoryButtonClickCallback = null;
        if (currenetStory != null)
        {
            currenetStory.holder.ForceHide();
            currenetStory = null;
        }
    }

    private void OnStoryButtonClick()
    {
        Hide();
    }

    private void OnStoryHideEnd()
    {
        onStoryButtonClickCallback?.Invoke();
        onStoryButtonClickCallback = null;
    }
}
