/// <summary>
/// Role a soccer player takes: kicking, walling or moving.
/// </summary>
public enum SoccerPlayerRole
{
    Kicking,
    Walling,
    Moving
}
