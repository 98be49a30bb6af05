// The axis a UIScrollRectInput drag was recognised on.
public enum DragType
{
    Horizontal,
    Vertical,
    Invalid
}
