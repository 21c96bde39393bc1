using System;

/// <summary>
/// One knock-out stage. The first stage pairs the strongest with the weakest of the seeded teams;
/// later stages pair the winners in match order, so bracket positions follow.
/// </summary>
[Serializable]
public class PlayOffStage<T> where T : Team
{
    public Match<T>[] Matches;

    public PlayOffStage(T[] teams, bool isFirstStage)
    {
        Matches = new Match<T>[teams.Length / 2];
        for (var i = 0; i < Matches.Length; i++)
        {
            Matches[i] = isFirstStage
                ? new Match<T>(teams[i], teams[teams.Length - 1 - i])
                : new Match<T>(teams[2 * i], teams[2 * i + 1]);
        }
    }
}
