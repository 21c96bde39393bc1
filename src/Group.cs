using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A group of the group stage: its teams in standing order and its round robin, listed day by
/// day, so each match has the disjoint match of its day beside it.
/// </summary>
[Serializable]
public class Group<T> where T : Team
{
    // Groups are lettered in the order they are drawn; a team that already stands in a lettered
    // group means a new draw has begun, and the letters start again at A.
    private static readonly List<int> DrawnTeamIds = new List<int>();
    private static int _drawnGroupsCount;

    private readonly char _groupChar;

    public T[] Teams;
    public Match<T>[] Matches;

    public char GroupChar => _groupChar;

    public Group(T[] teams, int teamsInGroup)
    {
        Teams = teams.Take(teamsInGroup).ToArray();
        Matches = CreateRoundRobin(Teams);
        if (Teams.Any(v => DrawnTeamIds.Contains(v.TeamId)))
        {
            DrawnTeamIds.Clear();
            _drawnGroupsCount = 0;
        }

        DrawnTeamIds.AddRange(Teams.Select(v => v.TeamId));
        _groupChar = (char) ('a' + _drawnGroupsCount++);
    }

    /// <summary>
    /// Orders the teams by standing, the leader first.
    /// </summary>
    public void Sort()
    {
        Array.Sort(Teams);
    }

    /// <summary>
    /// The circle method: the first team stays, the others turn one place a day.
    /// </summary>
    private static Match<T>[] CreateRoundRobin(T[] teams)
    {
        var matches = new List<Match<T>>();
        var circle = teams.ToList();
        for (var day = 0; day < circle.Count - 1; day++)
        {
            for (var i = 0; i < circle.Count / 2; i++)
            {
                matches.Add(new Match<T>(circle[i], circle[circle.Count - 1 - i]));
            }

            circle.Insert(1, circle[circle.Count - 1]);
            circle.RemoveAt(circle.Count - 1);
        }

        return matches.ToArray();
    }
}
