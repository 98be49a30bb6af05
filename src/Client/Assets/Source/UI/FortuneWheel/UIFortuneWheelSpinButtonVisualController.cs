/*
 * Initializes the 3D spin button visuals with no readiness callback.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class UIFortuneWheelSpinButtonVisualController : MonoBehaviour
{
    [SerializeField, Required] 
    private UIOrange3DButtonVisuals uI3DButtonVisuals;

    public void Init()
    {
        uI3DButtonVisuals.Init(null);
    }
}
