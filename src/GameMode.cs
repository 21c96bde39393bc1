/// <summary>
/// Play modes: Cup, Leage, Friendly or Endless.
/// </summary>
public enum GameMode
{
    Cup,
    Leage,
    Friendly,
    Endless
}
