using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A group's table: a row a team, the group letter and the current match number.
/// </summary>
[Serializable]
public class GroupView
{
    [SerializeField] private TeamInGroupView[] _teamsInGroup;
    [SerializeField] private Text _groupLabel;
    [SerializeField] private Text _currentGroupMatchNumber;

    public TeamInGroupView[] TeamsInGroup => _teamsInGroup;
    public Text GroupLabel => _groupLabel;
    public Text CurrentGroupMatchNumber => _currentGroupMatchNumber;
}

public static class UIUtil
{
    public static void HighlightTarget(TeamInGroupView target) => target.SetHighlightState(true);

    public static void UnHighlightTarget(TeamInGroupView target) => target.SetHighlightState(false);
}
