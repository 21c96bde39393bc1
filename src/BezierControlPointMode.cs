/// <summary>
/// Constraint modes for Bezier control points: free, aligned or mirrored.
/// </summary>
public enum BezierControlPointMode
{
    Free,
    Aligned,
    Mirrored
}
