using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One match: both teams' names, icons and scores, the look of its result, a mask over the loser
/// and a highlight for a side (0 home, 1 guest).
/// </summary>
public class MatchView : MonoBehaviour
{
    [SerializeField] private Text _homeTeamName;
    [SerializeField] private Text _guestTeamName;
    [SerializeField] private Image _homeTeamIcon;
    [SerializeField] private Image _guestTeamIcon;
    [SerializeField] private Text _homeScore;
    [SerializeField] private Text _guestScore;
    [SerializeField] private GameObject _unplayedStateObject;
    [SerializeField] private GameObject _homeMask;
    [SerializeField] private GameObject _guestMask;
    [SerializeField] private GameObject[] _highlightedBackgrounds;

    [Header("Result Colors")]
    [SerializeField] private Color _winnerColor = Color.white;
    [SerializeField] private Color _loserColor = Color.white;

    public void Initialize(Match<Team> match, bool showScores)
    {
        Reset();
        SetHomeTeamName(match.HomeTeam.ShortName);
        SetGuestTeamName(match.GuestTeam.ShortName);
        SetMatchViewDependingOnResult(showScores ? match.Result : MatchResult.None);
        if (showScores && match.Result != MatchResult.None)
        {
            SetHomeScore(match.HomeScore);
            SetGuestScore(match.GuestScore);
        }
    }

    public void Reset()
    {
        SetHomeTeamName(string.Empty);
        SetGuestTeamName(string.Empty);
        SetHomeTeamIcon(null);
        SetGuestTeamIcon(null);
        _homeScore.text = string.Empty;
        _guestScore.text = string.Empty;
        SetMask(MatchResult.None);
        SetMatchResult(MatchResult.None);
        for (var i = 0; i < _highlightedBackgrounds.Length; i++)
        {
            _highlightedBackgrounds[i].SetActive(false);
        }
    }

    public void SetActive(bool state) => gameObject.SetActive(state);

    public void SetHomeTeamName(string name) => _homeTeamName.text = name;
    public void SetGuestTeamName(string name) => _guestTeamName.text = name;
    public void SetHomeTeamIcon(Sprite icon) => _homeTeamIcon.sprite = icon;
    public void SetGuestTeamIcon(Sprite icon) => _guestTeamIcon.sprite = icon;
    public void SetHomeScore(int score) => _homeScore.text = score.ToString();
    public void SetGuestScore(int score) => _guestScore.text = score.ToString();

    /// <summary>
    /// A played match shows its scores; an unplayed one shows its unplayed mark instead.
    /// </summary>
    public void SetMatchViewDependingOnResult(MatchResult result)
    {
        var isPlayed = result != MatchResult.None;
        _homeScore.gameObject.SetActive(isPlayed);
        _guestScore.gameObject.SetActive(isPlayed);
        _unplayedStateObject.SetActive(!isPlayed);
    }

    /// <summary>
    /// Colours the winner's and the loser's names; a draw or no result keeps both as winners.
    /// </summary>
    public void SetMatchResult(MatchResult result)
    {
        _homeTeamName.color = result == MatchResult.Lose ? _loserColor : _winnerColor;
        _guestTeamName.color = result == MatchResult.Won ? _loserColor : _winnerColor;
    }

    /// <summary>
    /// Masks the side that lost.
    /// </summary>
    public void SetMask(MatchResult result)
    {
        _homeMask.SetActive(result == MatchResult.Lose);
        _guestMask.SetActive(result == MatchResult.Won);
    }

    public void HighlightBackground(int side) => _highlightedBackgrounds[side].SetActive(true);
}
