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

/// <summary>
/// One team's row of a group table; the user's row is highlighted.
/// </summary>
public class TeamInGroupView : MonoBehaviour
{
    [SerializeField] private Text _position;
    [SerializeField] private Image _icon;
    [SerializeField] private Text _name;
    [SerializeField] private Text _matches;
    [SerializeField] private Text _wins;
    [SerializeField] private Text _draws;
    [SerializeField] private Text _loses;
    [SerializeField] private Text _points;
    [SerializeField] private GameObject _highlightedBackground;

    public bool IsHighlighted => _highlightedBackground.activeSelf;

    public void SetHighlightState(bool state) => _highlightedBackground.SetActive(state);

    public void SetPosition(int position) => _position.text = position.ToString();
    public void SetIcon(Sprite icon) => _icon.sprite = icon;
    public void SetName(string name) => _name.text = name;
    public void SetMatches(int matches) => _matches.text = matches.ToString();
    public void SetWins(int wins) => _wins.text = wins.ToString();
    public void SetDraws(int draws) => _draws.text = draws.ToString();
    public void SetLoses(int loses) => _loses.text = loses.ToString();
    public void SetPoints(int points) => _points.text = points.ToString();
}

public static class UIUtil
{
    public static void HighlightTarget(TeamInGroupView target) => target.SetHighlightState(true);

    public static void UnHighlightTarget(TeamInGroupView target) => target.SetHighlightState(false);
}
