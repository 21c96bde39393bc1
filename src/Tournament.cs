/// <summary>
/// Tournament tiers in declared order, from Amateur through WorldCup.
/// </summary>
public enum Tournament
{
    Amateur,
    Advanced,
    SemiPro,
    Pro,
    Star,
    SuperStar,
    Legend,
    WorldCup
}
