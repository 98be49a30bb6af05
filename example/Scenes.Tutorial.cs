// The tutorial's scene data: the tutorial controller's nine parts, each on its own object under it, in
// the order their conditions imply (each waits for what the previous one taught); the settings screen's
// skip button ends that same controller. The overlay, last under the UI root so that it lies above the
// screens: the fade with the mask that holds the lifted target, the finger, the indicator (the "guy" the
// player may press to hear the story at once) and the story cards, one per story, each with its text,
// its OK button and its show and hide animations, hidden as the scene file saves them.
using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// This order becomes the order of the controller's parts list and of their child objects.
    /// </summary>
    private static readonly Type[] TutorialParts =
    {
        typeof(BuyBuilding), typeof(BuyBuildingUpgrade), typeof(BuyReseach), typeof(DailyGift), typeof(FortuneWheelSpin),
        typeof(SpeedUp), typeof(AdvanceToNextEra), typeof(ResetAndEarnEngineers), typeof(Ending)
    };

    static partial void FillTutorial(Scene scene)
    {
        var controller = Get<TutorialController>(Get<GameSceneBuilder>(scene), "tutorialController");
        var parts = new List<TutorialPart>();
        foreach (var part in TutorialParts)
            parts.Add((TutorialPart)Child(controller.gameObject, part.Name, part).GetComponent(part));
        Set(controller, "parts", parts);

        // the settings screen's skip button skips the scene's tutorial, not one of its own
        var settings = Get<UISettingsScreenManager>(scene);
        var made = Get<TutorialController>(settings, "tutorialController");
        // A controller the settings screen made for itself is removed at once with
        // DestroyImmediate; null or the scene's own controller is left alone.
        if (made != null && made != controller)
            UnityEngine.Object.DestroyImmediate(made.gameObject);
        Set(settings, "tutorialController", controller);

        // Later siblings under a canvas draw on top, so this must stay the last child of UI.
        var overlayObject = Child(Find(scene, "UI"), "tutorialOverlay", typeof(RectTransform), typeof(TutorialOverlay));
        var overlay = overlayObject.GetComponent<TutorialOverlay>();
        var fade = Child(overlayObject, "fade", typeof(RectTransform), typeof(Image));
        Set(overlay, "fade", fade);
        Set(overlay, "mask", Child(fade, "mask", typeof(RectTransform), typeof(Mask), typeof(Image)).GetComponent<RectTransform>());
        var finger = Child(overlayObject, "finger", typeof(RectTransform), typeof(Image));
        finger.SetActive(false);
        Set(overlay, "finger", finger.GetComponent<RectTransform>());

        // the indicator: the guy slides in and sways until its time is up or the player presses it
        var indicatorObject = Child(overlayObject, "indicator", typeof(RectTransform), typeof(CanvasGroup), typeof(TutorialOverlayIndicatorController));
        var indicator = indicatorObject.GetComponent<TutorialOverlayIndicatorController>();
        Set(overlay, "indicator", indicator);
        Set(indicator, "canvasGroup", indicatorObject.GetComponent<CanvasGroup>());
        var guy = Child(indicatorObject, "guy", typeof(RectTransform), typeof(Image), typeof(Button), typeof(TutorialIndicatorAnimations));
        guy.SetActive(false);
        guy.GetComponent<Button>().onClick.AddListener(indicator.OnGuyButton);
        Label(guy, "label", "Tutorial/Indicator");
        var animations = guy.GetComponent<TutorialIndicatorAnimations>();
        Set(indicator, "animations", animations);
        Set(animations, "rect", guy.GetComponent<RectTransform>());
        // Show: over 0.3 s the guy rises from 300 units below to its place. Both curves are
        // straight lines: position from 0 to 1 with slope 1, rotation from -20 to 0 with slope 20.
        Set(animations, "showDuration", 0.3f);
        Set(animations, "showFromPosition", new Vector3(0, -300, 0));
        Set(animations, "showToPosition", Vector3.zero);
        Set(animations, "showPositionCurve", new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1)));
        Set(animations, "showRotationCurve", new AnimationCurve(new Keyframe(0, -20, 20, 20), new Keyframe(1, 0, 20, 20)));
        Set(animations, "idleDuration", 1f);
        // Idle: a one-second sway through 0, 5, -5 and 0 at the start, quarter, three-quarter and
        // end, flat at each key.
        Set(animations, "idleRotationCurve", new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.25f, 5, 0, 0), new Keyframe(0.75f, -5, 0, 0), new Keyframe(1, 0, 0, 0)));

        // the story cards, one per story
        var storiesObject = Child(overlayObject, "stories", typeof(RectTransform), typeof(TutorialStoriesController));
        var stories = storiesObject.GetComponent<TutorialStoriesController>();
        Set(overlay, "tutorialStoriesController", stories);
        // Story is a non-public nested type, found only with NonPublic. If it were made public it
        // would not be found, and MakeGenericType would throw on the null.
        var storyType = typeof(TutorialStoriesController).GetNestedType("Story", System.Reflection.BindingFlags.NonPublic);
        // A List of the exact nested type, built by reflection because the type cannot be named
        // here.
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(storyType));
        // One entry per TutorialStory value, in ascending numeric order.
        foreach (TutorialStory story in Enum.GetValues(typeof(TutorialStory)))
        {
            var entry = Activator.CreateInstance(storyType);
            Set(entry, "story", story);
            Set(entry, "holder", StoryCard(storiesObject, story));
            list.Add(entry);
        }
        Set(stories, "stories", list);
    }

    // A story card: its text, its OK button under the holder it shows, and its show and hide animations.
    private static UITutorialStory StoryCard(GameObject parent, TutorialStory story)
    {
        var card = Child(parent, story.ToString(), typeof(RectTransform), typeof(Image), typeof(CanvasGroup), typeof(UITutorialStory));
        card.SetActive(false);
        var holder = card.GetComponent<UITutorialStory>();
        // Two separate BaseAnimation components sit on the card; only the field each one sits in
        // tells show from hide.
        Set(holder, "showAnimator", card.AddComponent<BaseAnimation>());
        Set(holder, "hideAnimator", card.AddComponent<BaseAnimation>());
        Label(card, "text", "Tutorial/" + story);

        var buttonHolder = Child(card, "buttonHolder", typeof(RectTransform));
        // The OK button's holder starts hidden, inside a card that is already hidden.
        buttonHolder.SetActive(false);
        Set(holder, "buttonHolder", buttonHolder);
        var ok = Child(buttonHolder, "okButton", typeof(RectTransform), typeof(ButtonWithPressedState), typeof(UIOrange3DButtonVisuals), typeof(TutorialOKButtonInit));
        var visuals = ok.GetComponent<UIOrange3DButtonVisuals>();
        Set(ok.GetComponent<TutorialOKButtonInit>(), "button", visuals);
        Set(visuals, "buttonAnimationController", ok.GetComponent<Button3DClickAnimationController>());
        Set(ok.GetComponent<Button3DClickAnimationController>(), "button", ok.GetComponent<ButtonWithPressedState>());
        Label(ok, "label", "Popups/Ok");
        return holder;
    }
}
