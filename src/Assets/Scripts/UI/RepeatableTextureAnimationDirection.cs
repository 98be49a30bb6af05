// The way a RepeatableTextureAnimation moves its texture.
public enum RepeatableTextureAnimationDirection
{
    Right,
    Left,
    Up,
    Down
}
