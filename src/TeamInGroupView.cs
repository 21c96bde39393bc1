/*
 * One row of a group table as Unity UI: each setter writes one value into its own Text or Image,
 * with numbers shown through ToString, and the highlight is a background object switched on or
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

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

    /// <summary>
    /// Reads the background's own active flag, so it reports the last SetHighlightState call even
    /// while the row itself is hidden.
    /// </summary>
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
