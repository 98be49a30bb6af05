// Told when an animation starts and ends.
public interface AnimationListener
{
    /// <summary>
    /// BaseAnimation calls this before the first frame and OnAnimationEnd after the last.
    /// </summary>
    void OnAnimationStart();
    void OnAnimationEnd();
}
