using System;

/// <summary>
/// A team taking part in a competition, with its standing record. Teams compare by standing, the
/// leader first: points, then wins, then fewer losses; equal records keep the lower team id first.
/// </summary>
[Serializable]
public class Team : IComparable<Team>, IComparable
{
    public int TeamId;
    public string Name;
    public string ShortName;
    /// <summary>
    /// The team's difficulty, which groups the teams into pots.
    /// </summary>
    public int Level;

    public int Points;
    public int Matches;
    public int Won;
    public int Draw;
    public int Lose;

    public Team(int teamId, string name, string shortName, int difficulty)
    {
        TeamId = teamId;
        Name = name;
        ShortName = shortName;
        Level = difficulty;
    }

    public int CompareTo(Team other)
    {
        if (other == null) return -1;
        if (Points != other.Points) return other.Points.CompareTo(Points);
        if (Won != other.Won) return other.Won.CompareTo(Won);
        if (Lose != other.Lose) return Lose.CompareTo(other.Lose);
        return TeamId.CompareTo(other.TeamId);
    }

    public int CompareTo(object obj) => CompareTo(obj as Team);
}
