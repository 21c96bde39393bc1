using System;
using Random = UnityEngine.Random;

/// <summary>
/// A match between two teams. Result is seen from the home side; a result also updates both
/// teams' records.
/// </summary>
[Serializable]
public class Match<T> where T : Team
{
    private const int MaxSimulatedGoals = 4;

    public T HomeTeam;
    public T GuestTeam;
    public MatchResult Result = MatchResult.None;
    public int HomeScore;
    public int GuestScore;

    public Match(T homeTeam, T guestTeam)
    {
        HomeTeam = homeTeam;
        GuestTeam = guestTeam;
    }

    /// <summary>
    /// Plays the match out at random; a draw is possible.
    /// </summary>
    public void SimulateMatch()
    {
        SimulateMatch(false);
    }

    /// <summary>
    /// Plays the match out at random; in the play-off a draw is settled by one more goal to a
    /// random side.
    /// </summary>
    public void SimulateMatch(bool isPlayOff)
    {
        var homeScore = Random.Range(0, MaxSimulatedGoals);
        var guestScore = Random.Range(0, MaxSimulatedGoals);
        if (isPlayOff && homeScore == guestScore)
        {
            if (Random.Range(0, 2) == 0) homeScore++;
            else guestScore++;
        }

        SimulateMatch(homeScore > guestScore ? MatchResult.Won : homeScore < guestScore ? MatchResult.Lose : MatchResult.Draw,
            homeScore, guestScore);
    }

    /// <summary>
    /// Applies a played result, seen from the home side.
    /// </summary>
    public void SimulateMatch(MatchResult result, int homeScore, int guestScore)
    {
        Result = result;
        HomeScore = homeScore;
        GuestScore = guestScore;
        HomeTeam.Matches++;
        GuestTeam.Matches++;
        switch (result)
        {
            case MatchResult.Won:
                AddWin(HomeTeam, GuestTeam);
                break;
            case MatchResult.Lose:
                AddWin(GuestTeam, HomeTeam);
                break;
            case MatchResult.Draw:
                HomeTeam.Draw++;
                GuestTeam.Draw++;
                HomeTeam.Points += CupParameters.DrawPoints;
                GuestTeam.Points += CupParameters.DrawPoints;
                break;
        }
    }

    private static void AddWin(T winner, T loser)
    {
        winner.Won++;
        winner.Points += CupParameters.WinPoints;
        loser.Lose++;
    }
}
