// Whether a 3D button shows as active now.
public delegate bool ShouldBeButtonActive();
