using UnityEngine;

/// <summary>
/// Необходимый пофикс для стартового состояния кнопки на туториале - должна быть активной.
/// К тому же здесь можно управлять дизейблом, если будет необходимость.
/// </summary>
public class TutorialOKButtonInit : MonoBehaviour
{
    [SerializeField]
    private UI3DButtonVisuals button;
    
    /// <summary>
    /// Runs in Awake so the button visuals are set before the tutorial shows them.
    /// </summary>
    private void Awake()
    {
        button.Init(null, null, false);
    }
}
