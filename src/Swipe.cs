/// <summary>
/// Swipe direction read from input, or None for no swipe.
/// </summary>
public enum Swipe
{
    None,
    Up,
    Down,
    Left,
    Right
}
