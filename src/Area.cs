/// <summary>
/// Areas tied to goal events, with None meaning no area.
/// </summary>
public enum Area
{
    Top,
    Left,
    Right,
    Normal,
    CornerLeft,
    CornerRight,
    None
}
