/// <summary>
/// A side choice: left, right, or both at once.
/// </summary>
public enum Direction
{
    Left,
    Right,
    Both
}
