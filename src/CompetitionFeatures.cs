using System;

/// <summary>
/// What every competition has: which tournament it is and its reward.
/// </summary>
[Serializable]
public class CompetitionFeatures
{
    public Tournament TournamentType;
    public int Reward;

    public CompetitionFeatures()
    {
    }

    public CompetitionFeatures(CompetitionFeatures competitionFeatures)
    {
        TournamentType = competitionFeatures.TournamentType;
        Reward = competitionFeatures.Reward;
    }
}

/// <summary>
/// The user's shots, goals and misses over a competition, and its matches played.
/// </summary>
[Serializable]
public class CompetitionStatistics
{
    public int Shots;
    public int Goals;
    public int Missed;
    public int Matches;
}

/// <summary>
/// The user's shots, goals and misses in one match.
/// </summary>
[Serializable]
public class UncommonMatchStatistics
{
    public int Shots;
    public int Goals;
    public int Missed;
}
