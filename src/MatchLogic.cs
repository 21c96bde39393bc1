/*
 * Runs one match of alternating kicks for the current competition. StartMatch resets the tallies
 * and opens the user's turn. A swipe clears IsUserTurn, and each finished kick is recorded for the
 * side named by _isUserKicking before the other side's turn is scheduled through RunAfter. The
 * match can only end after an AI kick, and EndMatch hands the home-side result and the user's kick
 * statistics to the competition before choosing the next screen.
 */
using System;
using System.Collections;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.Core.UI.Screens.HUDScreen;
using Assets.Content.Scripts.Core.UI.Screens.RestartMatch;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A match of kicks: the user kicks first, then the AI, in turn. A group match ends after
/// TurnsPerMatch kicks a side and may be drawn; a play-off match goes on a kick a side until one
/// side leads. The result goes back to the competition from the home side.
/// </summary>
public class MatchLogic : MonoBehaviour
{
    public const int TurnsPerMatch = 5;

    [SerializeField] private UIController _uiController;
    [SerializeField] private HUDScreen _hudScreen;
    [SerializeField] private RestartMatchScreen _restartMatchScreen;
    [SerializeField] private PawnController _kicker;
    [SerializeField] private Ball _ball;

    [Header("Delays")]
    [SerializeField] private float _aiPreShotDelay = 1.75f;
    [SerializeField] private float _nextTurnDelay = 1f;

    /// <summary>
    /// The AI picks one of these at random each turn; Down is not among them, matching the swipes
    /// StrikeController accepts from the user.
    /// </summary>
    private static readonly Swipe[] AiSwipes = {Swipe.Up, Swipe.Left, Swipe.Right};

    private Match<Team> _match;
    private Team _userTeam;
    private Team _aiTeam;
    private bool _userIsHome;
    /// <summary>
    /// Set by PrepareKick; it tells OnKickFinished which side's tally the finished kick belongs to.
    /// </summary>
    private bool _isUserKicking;
    /// <summary>
    /// One slot per kick of the regular series; play-off kicks past it wrap round through the
    /// modulo in OnKickFinished.
    /// </summary>
    private bool[] _userShots;
    private bool[] _aiShots;
    private int _userTurn;
    private int _aiTurn;
    private UncommonMatchStatistics _statistics;

    public static MatchLogic Instance { get; private set; }

    public static event Action OnUserTurn;
    public static event Action<float> OnAITurn;

    public int CountGoalMe { get; private set; }
    public int CountGoalAi { get; private set; }
    /// <summary>
    /// True from the start of the user's turn until the user's kick.
    /// </summary>
    public bool IsUserTurn { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        _kicker.Initialize();
    }

    private void OnEnable()
    {
        Ball.OnKickFinished += OnKickFinished;
        StrikeController.OnSwipeFinished += OnUserKicked;
    }

    private void OnDisable()
    {
        Ball.OnKickFinished -= OnKickFinished;
        StrikeController.OnSwipeFinished -= OnUserKicked;
    }

    public void StartMatch(Match<Team> match)
    {
        _match = match;
        // The user's side is found by reference, so the match must hold the very Team object the
        // competition keeps as UserTeam; otherwise the user is taken as the guest.
        _userIsHome = ReferenceEquals(match.HomeTeam, GameManager.Instance.CurrentCompetition.UserTeam);
        _userTeam = _userIsHome ? match.HomeTeam : match.GuestTeam;
        _aiTeam = _userIsHome ? match.GuestTeam : match.HomeTeam;
        CountGoalMe = 0;
        CountGoalAi = 0;
        _userShots = new bool[TurnsPerMatch];
        _aiShots = new bool[TurnsPerMatch];
        _userTurn = 0;
        _aiTurn = 0;
        _statistics = new UncommonMatchStatistics();
        _hudScreen.ResetMatchStatistics();
        UpdateMatchScores();
        StartUserTurn();
    }

    private void StartUserTurn()
    {
        PrepareKick(true, _userTurn, _userTeam);
        IsUserTurn = true;
        OnUserTurn?.Invoke();
    }

    private void StartAITurn()
    {
        PrepareKick(false, _aiTurn, _aiTeam);
        OnAITurn?.Invoke(_aiPreShotDelay);
        _ball.Kick(AiSwipes[Random.Range(0, AiSwipes.Length)], _aiPreShotDelay);
    }

    /// <summary>
    /// The kicker wears the kicking side's kit; from the last kick of the series on, every kick
    /// can decide the match and shows the match ball of its side.
    /// </summary>
    private void PrepareKick(bool isUserKicking, int turn, Team team)
    {
        _isUserKicking = isUserKicking;
        _kicker.SetTextures(team.TeamId);
        if (turn < TurnsPerMatch - 1) return;
        _hudScreen.DeactivateMatchBall();
        // The flag is true when the kicking side is the home team: with the user away, an AI kick
        // gives false == false, so true.
        _hudScreen.InitializeMatchBall(_uiController.GetContentProvider.GetTeamIcon(team.TeamId),
            isUserKicking == _userIsHome);
    }

    private void OnUserKicked()
    {
        // Clearing the flag at the swipe makes StrikeController ignore further swipes until
        // StartUserTurn opens the next turn.
        IsUserTurn = false;
    }

    private void OnKickFinished(bool isGoal, Area area)
    {
        // After EndMatch clears _match, kicks that finish late are ignored; so are kicks before
        // any match starts.
        if (_match == null) return;
        if (_isUserKicking)
        {
            // From the sixth kick on the slot wraps: turn 5 writes slot 0, turn 6 slot 1.
            _userShots[_userTurn % TurnsPerMatch] = isGoal;
            if (isGoal) CountGoalMe++;
            _statistics.Shots++;
            if (isGoal) _statistics.Goals++;
            else _statistics.Missed++;
            _hudScreen.SetUserStatistics(_userShots, _userTurn);
            _userTurn++;
            UpdateMatchScores();
            // The user kicks first, so every user kick is answered by an AI kick; the end of the
            // match is not checked here.
            RunAfter.runAfter(gameObject, StartAITurn, _nextTurnDelay);
            return;
        }

        _aiShots[_aiTurn % TurnsPerMatch] = isGoal;
        if (isGoal) CountGoalAi++;
        _hudScreen.SetAIStatistics(_aiShots, _aiTurn);
        _aiTurn++;
        UpdateMatchScores();
        if (IsMatchOver()) EndMatch();
        else RunAfter.runAfter(gameObject, StartUserTurn, _nextTurnDelay);
    }

    private bool IsMatchOver()
    {
        if (_aiTurn < TurnsPerMatch) return false;
        // After five kicks a side a group match ends even when drawn; a play-off match ends only
        // on unequal goals, so 3-3 goes to a sixth kick each, and 4-3 then ends it.
        return !Cup.Instance.InPlayOff || CountGoalMe != CountGoalAi;
    }

    /// <summary>
    /// The current match's scores follow the goals, so the pause view shows them live.
    /// </summary>
    private void UpdateMatchScores()
    {
        _match.HomeScore = _userIsHome ? CountGoalMe : CountGoalAi;
        _match.GuestScore = _userIsHome ? CountGoalAi : CountGoalMe;
    }

    private void EndMatch()
    {
        var match = _match;
        _match = null;
        var userResult = CountGoalMe > CountGoalAi ? MatchResult.Won
            : CountGoalMe < CountGoalAi ? MatchResult.Lose : MatchResult.Draw;
        // Turned to the home side's view: a user winning 3-2 as guest is saved as a home Lose with
        // scores 2 and 3; a draw stays a draw.
        var homeResult = _userIsHome || userResult == MatchResult.Draw ? userResult
            : userResult == MatchResult.Won ? MatchResult.Lose : MatchResult.Won;
        var competition = GameManager.Instance.CurrentCompetition;
        competition.SaveCurrentMatchResult(homeResult, match.HomeScore, match.GuestScore);
        competition.UpdateCompetitionStatistics(_statistics);
        _hudScreen.DeactivateMatchBall();
        if (userResult != MatchResult.Lose)
        {
            _uiController.ShowScreen(ScreenType.Start);
            return;
        }

        // Only a lost match opens the restart screen, and the Start screen follows once that
        // screen's object is deactivated.
        _restartMatchScreen.Initialize(match);
        StartCoroutine(ShowStartScreenAfterRestartMatchScreen());
    }

    private IEnumerator ShowStartScreenAfterRestartMatchScreen()
    {
        while (_restartMatchScreen.gameObject.activeSelf) yield return null;
        _uiController.ShowScreen(ScreenType.Start);
    }
}
