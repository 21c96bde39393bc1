/// <summary>
/// How a walker traverses a spline: once, looping, or ping-pong.
/// </summary>
public enum SplineWalkerMode
{
    Once,
    Loop,
    PingPong
}
