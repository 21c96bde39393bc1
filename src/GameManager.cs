using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens;
using UnityEngine;

/// <summary>
/// The game in progress: the current competition, its save, the start of a match, and where the
/// cup's events lead.
/// </summary>
public class GameManager : MonoBehaviour
{
    [SerializeField] private UIController _uiController;

    public static GameManager Instance { get; private set; }

    public bool CupGameSavesExist => Cup.Instance.CupMarker == 1;
    public ICompetition CurrentCompetition => Cup.Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        Cup.OnPlayOffStageStarted += OnPlayOffStageStarted;
        Cup.OnUserWon += OnUserWon;
        Cup.OnUserLose += OnUserLose;
    }

    private void OnDisable()
    {
        Cup.OnPlayOffStageStarted -= OnPlayOffStageStarted;
        Cup.OnUserWon -= OnUserWon;
        Cup.OnUserLose -= OnUserLose;
    }

    /// <summary>
    /// Opens the HUD and starts the user's current match.
    /// </summary>
    public void StartMatch()
    {
        _uiController.ShowScreen(ScreenType.HUDScreen);
        MatchLogic.Instance.StartMatch(CurrentCompetition.CurrentUserMatch);
    }

    private void OnPlayOffStageStarted()
    {
        _uiController.ShowScreen(ScreenType.PlayOff);
    }

    private void OnUserWon()
    {
        EndCup(TournamentResult.Gold, ScreenType.Victory);
    }

    /// <summary>
    /// A lost final is second place; a loss before it is a defeat.
    /// </summary>
    private void OnUserLose()
    {
        if (Cup.Instance.FinalMatch()) EndCup(TournamentResult.Silver, ScreenType.SecondPlace);
        else EndCup(TournamentResult.None, ScreenType.Defeat);
    }

    private void EndCup(TournamentResult tournamentResult, ScreenType screenType)
    {
        CurrentCompetition.SetCompetitionResult(tournamentResult);
        CurrentCompetition.SaveCompetitionFeatures();
        CurrentCompetition.DeleteCompetition();
        _uiController.ShowScreen(screenType);
    }
}
