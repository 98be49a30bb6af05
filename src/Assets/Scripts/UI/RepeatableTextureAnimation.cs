/*
 * Scrolls a repeating texture on a UI Image by giving the Image its own material copy and writing
 * a per-axis scroll speed into the shader properties _SpeedX and _SpeedY. Start first makes the
 * speed non-negative and then turns the chosen direction into a signed vector, so the sign comes
 * from the direction alone.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[RequireComponent(typeof(Image))]
public class RepeatableTextureAnimation : MonoBehaviour
{
    [Required]
    [SerializeField]
    private Image targetTexture;
    [SerializeField]
    private RepeatableTextureAnimationDirection animationDirection;
    [SerializeField]
    private float animationSpeed = 1.0f;

    public void Start()
    {
        SetAnimationSpeed();
        SetMovingTextureDirection();
    }

    private void SetAnimationSpeed()
    {
        // For example a speed of -2 with direction Left becomes 2 and then gives x = -2, the same
        // result as a speed of 2.
        if (animationSpeed < 0.0f)
        {
            animationSpeed = Mathf.Abs(animationSpeed);
        }
    }

    private void SetMovingTextureDirection()
    {
        // A direction outside the four cases keeps this zero vector, so the texture does not move.
        Vector2 mainTextureDirection = Vector2.zero;
        switch (animationDirection)
        {
            case RepeatableTextureAnimationDirection.Right:
                mainTextureDirection = new Vector2(animationSpeed, 0.0f);
                break;
            case RepeatableTextureAnimationDirection.Left:
                mainTextureDirection = new Vector2(-animationSpeed, 0.0f);
                break;
            case RepeatableTextureAnimationDirection.Up:
                mainTextureDirection = new Vector2(0.0f, animationSpeed);
                break;
            case RepeatableTextureAnimationDirection.Down:
                mainTextureDirection = new Vector2(0.0f, -animationSpeed);
                break;
        }

        //напрямую поменять скорость нельзя из-за каких-то ограничений draw call'a, поэтому создаем копию, 
        //удаляем ссылку на оригинальный материал и уже его обрабатываем
        targetTexture.material = new Material(targetTexture.material);
        targetTexture.material.SetFloat("_SpeedX", mainTextureDirection.x);
        targetTexture.material.SetFloat("_SpeedY", mainTextureDirection.y);
    }
}
