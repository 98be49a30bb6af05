/*
 * Shows or hides the preview by toggling its Image component's rendering.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewObject : MonoBehaviour {

	public void SetVisible (bool visible)
    {
        GetComponent<Image>().enabled = visible;
	}
}
