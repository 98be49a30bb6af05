/*
 * Plays a looping shine on an Image through a shader material. InitialSetup gives the Image its
 * own instantiated shining material. Enabling starts a coroutine that waits 0.3 s, then repeats a
 * wait, a moving flash, a wait and a static flash, each driving a float on the material along its
 * curve. Disabling resets both phases to 0, and the material is destroyed with the component.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class UIShiningEffect : UIRefreshableItem
{
    [SerializeField, Required] private Image image;
    [SerializeField] private AnimationCurve movingFlashCurve;
    [SerializeField] private AnimationCurve staticFlashCurve;
    [SerializeField] private float movingFlashDuration;
    [SerializeField] private float staticFlashDuration;
    [SerializeField] private float delayBetweenStaticToMoving;
    [SerializeField] private float delayBetweenMovingToStatic;

    private bool visible = true;

    private void Reset()
    {
        image = GetComponent<Image>();
    }

    public override void InitialSetup()
    {
        image.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.Shining);
    }

    public override void RefreshTheme(UITheme theme)
    {

    }

    /// <summary>
    /// Hides the Image without stopping the animation, and the phase setters keep respecting this
    /// flag.
    /// </summary>
    public void SetVisible(bool visible)
    {
        this.visible = visible;
        image.enabled = visible;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Anim());
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        SetMovingFlashPhase(0);
        SetStaticFlashPhase(0);
    }

    private void OnDestroy()
    {
        Destroy(image.material);
    }

    private IEnumerator Anim()
    {
        WaitForSeconds fromStaticToMovingDelay = new WaitForSeconds(delayBetweenStaticToMoving);
        WaitForSeconds fromMovingToStaticDelay = new WaitForSeconds(delayBetweenMovingToStatic);

        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            yield return fromStaticToMovingDelay;
            yield return AnimMovingFlash();
            yield return fromMovingToStaticDelay;
            yield return AnimStaticFlash();
        }
    }

    private IEnumerator AnimMovingFlash()
    {
        float phase = 0;
        // Phase grows by frame time over duration, e.g. a 0.5 s flash at 60 fps adds about 0.033 a
        // frame and ends after roughly 30 frames. A zero duration makes the step infinite, so the
        // flash ends after one frame.
        while (phase < 1f)
        {
            SetMovingFlashPhase(movingFlashCurve.Evaluate(phase));
            yield return null;
            phase += Time.deltaTime / movingFlashDuration;
        }

        // The moving flash is left at its end value 1, while the static flash below returns to 0.
        SetMovingFlashPhase(1);
    }

    private IEnumerator AnimStaticFlash()
    {
        float phase = 0;
        while (phase < 1f)
        {
            SetStaticFlashPhase(staticFlashCurve.Evaluate(phase));
            yield return null;
            phase += Time.deltaTime / staticFlashDuration;
        }

        SetStaticFlashPhase(0);
    }

    private void SetMovingFlashPhase(float phase)
    {
        image.material.SetFloat("_MovingFlashPhase", phase);
        // Turning the Image off and back on makes it redraw with the new material value, and it
        // ends enabled only when visible.
        image.enabled = false;
        image.enabled = visible;
    }

    private void SetStaticFlashPhase(float phase)
    {
        image.material.SetFloat("_StaticFlashPhase", phase);
        image.enabled = false;
        image.enabled = visible;
    }
}
