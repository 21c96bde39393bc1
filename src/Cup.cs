/*
 * Runs a single-player cup. The user's team plays through a group stage drawn from level-based
 * pots, then through a knockout play-off that is topped up with teams from a second list. The
 * user's own results are read from PlayerPrefs, and every other fixture is simulated. A caller
 * prepares the cup with InitializeCompetition and SelectUserTeam, and StartNewCup then draws the
 * groups, plays out all other groups and picks the user's first fixture. After each user match is
 * stored with SaveCurrentMatchResult, ContinueCup reloads the saved state and advances the group
 * stage or the play-off, and StartPlayOff builds the first knockout stage from the sorted tables.
 * Progress lives in the Cup fields, is mirrored into a static CupData snapshot written to
 * CupFilePath, and is announced through static events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Its instance fields are the live cup state, and PackCupData and UnPackCupData copy all eleven of
/// them to and from the static snapshot.
/// </summary>
public class Cup : MonoBehaviour, ICompetition
{
    /// <summary>
    /// Static events shared by every instance; each call site checks for null first, so raising one
    /// with no subscribers does nothing.
    /// </summary>
    public static event Action OnCupStarted;
    public static event Action OnGroupStageCompleted;
    public static event Action OnPlayOffStageStarted;
    public static event Action OnFinalMatchLeft;
    public static event Action OnMatchCompleted;
    public static event Action OnUserLose;
    public static event Action OnUserWon;
    public static event Action OnUserTookSecondPlace;
    /// <summary>
    /// Set true by StartNewCup and false when the user fails to qualify, is knocked out or the
    /// final is decided; it is also restored from the save.
    /// </summary>
    public bool IsActive => _isActive;

    /// <summary>
    /// Assigned only by the first Awake to run.
    /// </summary>
    public static Cup Instance;

    /// <summary>
    /// Static, so one snapshot and one statistics object serve every instance; _cupData is
    /// overwritten on each pack and replaced on load, and _cupStatistics is replaced only by
    /// ClearCup.
    /// </summary>
    private static CupData _cupData = new CupData();
    private static CupStatistics _cupStatistics = new CupStatistics();

    private CupFeatures _cupFeatures;
    private Team[] _requiredEuroLeagueTeams;
    private Team[] _requiredChampionsLeagueTeams;
    private Team _userTeam;
    private Match<Team> _currentMatch;
    private Group<Team> _userTeamGroup;
    private Group<Team>[] _groups;
    private PlayOffStage<Team>[] _playOffStages;
    /// <summary>
    /// Index into _playOffStages of the stage the user is in; reset to 0 for a new cup and raised
    /// by one per stage the user wins.
    /// </summary>
    private int _currentPlayOffStage;
    /// <summary>
    /// Counts the user's group fixtures already played; it feeds the stage label and the save.
    /// </summary>
    private int _currentGroupMatchNumber;
    private bool _isActive;

    private const int EuroLeagueTeamsCount = 48;

    private const string MainTeamShortNamesFilePath = "TournamentTeamsList/MainTeamShortNames";
    private const string AdditionalTeamShortNamesFilePath = "TournamentTeamsList/AdditionalTeamShortNames";

    private const string MainTeamIdsFilePath = "TournamentTeamsList/MainTeamIds";
    private const string AdditionalTeamIdsFilePath = "TournamentTeamsList/AdditionalTeamIds";

    private const string CupFilePath = "/Cup_save.binary";

    public Team[] EuroLeagueTeams => _requiredEuroLeagueTeams;
    public Team UserTeam => _userTeam;
    public Group<Team> UserTeamGroup => _userTeamGroup;
    public Match<Team> CurrentUserMatch => _currentMatch;
    public Match<Team>[] UserGroupMatches => _userTeamGroup.Matches;
    /// <summary>
    /// Slot 0 is filled only by StartFirstPlayOffStage, so a non-null first stage marks the
    /// knockout as started.
    /// </summary>
    public bool InPlayOff => _playOffStages[0] != null;
    /// <summary>
    /// Looks only at the user team's fixtures, so other matches in the user's group may still be
    /// unplayed when this is true.
    /// </summary>
    public bool GroupStageIsCompleted => GetUnplayedUserTeamMatchesInGroup().Length == 0;
    /// <summary>
    /// Same test as FinalMatch: with four stages it is true while the stage index is 3.
    /// </summary>
    public bool NextMatchIsFinal => _currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1;
    public int CupMarker => GetCupMarker();
    public int CurrentGroupMatchNumber => _currentGroupMatchNumber;
    public int CurrentPlayOffStage => _currentPlayOffStage;
    public PlayOffStage<Team>[] PlayOffStages => _playOffStages;
    public CompetitionFeatures Features => _cupFeatures;
    public CupFeatures CupFeatures => _cupFeatures;
    public CompetitionStatistics Statistics => _cupStatistics;
    public string CurrentStageInfo => GetCurrentStageInfo();

    public void Activate()
    {
        if (OnCupStarted != null)
        {
            OnCupStarted();
        }
    }

    public void Deactivate()
    {
    }

    private void Awake()
    {
        // A duplicate destroys its whole GameObject, not just this component, so the first Cup
        // stays the singleton.
        if (Instance != null) Destroy(gameObject);
        else
        {
            Instance = this;
        }
    }

    private void Start()
    {
        // Restores a saved cup as soon as the scene starts, if the file exists.
        LoadCupData();
    }

    /// <summary>
    /// Must run before SelectUserTeam and StartNewCup, because both read the team arrays and
    /// settings filled here.
    /// </summary>
    public void InitializeCompetition(CupFeatures cupFeatures)
    {
        InitializeCupParameters(cupFeatures);
        InitializeListFields();
        InitializeTeams();
    }

    public void StartNewCup()
    {
        // Writes "false" under this PlayerPrefs key so that flag starts over for each new cup.
        PlayerPrefs.SetString("1/16ResultAlreadySeen", "false");
        _isActive = true;
        _currentGroupMatchNumber = 0;
        // Reallocates the group and play-off arrays so nothing from an earlier run survives;
        // GenerateGroups then needs _userTeam already chosen.
        InitializeListFields();
        SaveCurrentCupTournamentInfo();
        GenerateGroups();
        // The user group must be known before SimulateGroupsMatches so it can be skipped; every
        // other group is played out in full now, so those tables are final before the user's first
        // match.
        InitializeUserTeamGroup();
        InitializePlayOffStages();
        SimulateGroupsMatches(false);
        UpdateData();
    }

    public void ContinueCup()
    {
        // Reloads the saved state, then applies the result stored with SaveCurrentMatchResult; a
        // stored None means no match is waiting, so nothing advances.
        LoadCup();
        if (LoadLastMatchResult() == MatchResult.None) return;
        if (!InPlayOff)
        {
            PlayUserTeamGroupMatch();
            // PrepareUserTeamMatch saves only while user fixtures remain, so this call also saves
            // after the last group match.
            SaveCupData();
        }
        else
        {
            GoToNextPlayOffStage();
        }
    }

    /// <summary>
    /// Removes the saved file and marker; the fields in memory keep their values.
    /// </summary>
    public void DeleteCompetition()
    {
        ClearCup();
    }

    private void LoadCup()
    {
        LoadCupData();
        // In the group stage the next fixture is re-picked from the loaded group; in the play-off
        // the user's match in the current stage is found again.
        if (!InPlayOff)
        {
            UpdateData();
        }
        else
        {
            if (OnPlayOffStageStarted != null)
            {
                OnPlayOffStageStarted();
            }

            SetUserTeamCurrentMatchInPlayOff();
        }
    }


    private void UpdateData()
    {
        PrepareUserTeamMatch();
    }

    /// <summary>
    /// Applies the stored user result, simulates the rest of the stage, then ends the cup or builds
    /// the next stage from the winners. The index rises only after StartNextPlayOffStage, because
    /// that method reads winners at the current index and writes the new stage at index + 1. It
    /// returns without saving when the cup ends here.
    /// </summary>
    public void GoToNextPlayOffStage()
    {
        SimulateUserMatch(LoadLastMatchResult(), LoadLastMatchHomeScore(), LoadLastMatchGuestScore());
        SimulateCurrentPlayOffStageMatches(false);
        CheckForFinalMatchResult();
        if (!_isActive) return;
        StartNextPlayOffStage();
        if (!_isActive) return;
        _currentPlayOffStage++;
        SetUserTeamCurrentMatchInPlayOff();
        if (OnPlayOffStageStarted != null)
        {
            OnPlayOffStageStarted();
        }

        SaveCupData();
    }

    /// <summary>
    /// Qualifiers are read from the top of each group's table, so the groups must already be
    /// sorted; if the user did not qualify, the cup ends and nothing is saved.
    /// </summary>
    public void StartPlayOff()
    {
        StartFirstPlayOffStage();
        if (!_isActive) return;
        if (OnPlayOffStageStarted != null)
        {
            OnPlayOffStageStarted();
        }

        SetUserTeamCurrentMatchInPlayOff();
        SaveCupData();
    }

    public void SelectUserTeam(int teamId)
    {
        // First throws InvalidOperationException if no loaded team has this id.
        SetUserTeam(_requiredEuroLeagueTeams.First(v => v.TeamId == teamId));
    }

    private string GetCurrentStageInfo()
    {
        // The group label is one-based; the play-off label is 1/2^(3 - stage), so stage 0 reads
        // 1/8, stage 2 reads 1/2 and stage 3 reads 1/1.
        return !InPlayOff
            ? $"GROUP - MATCH {_currentGroupMatchNumber + 1}"
            : $"PLAY OFF 1/{Mathf.Pow(2, 3 - CurrentPlayOffStage)}";
    }

    /// <summary>
    /// Copies the settings into a new object, so reassigning a field on the caller's object does
    /// not change the running cup.
    /// </summary>
    private void InitializeCupParameters(CupFeatures cupFeatures) => _cupFeatures = new CupFeatures(cupFeatures);

    private void InitializeListFields()
    {
        _groups = new Group<Team>[_cupFeatures.GroupsCount];
        _playOffStages = new PlayOffStage<Team>[_cupFeatures.PlayOffStagesCount];
    }

    private void InitializeTeams() => CreateCupTeams();

    private void CreateCupTeams()
    {
        // Each resource is split on line breaks and spaces into parallel lists, so a short name
        // sits at the same position as its id in the matching id file.
        var mainTeamShortNames = DataManagingUtility<TextAsset>
            .LoadDataFromResources<TextAsset>(MainTeamShortNamesFilePath)
            .text.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.None);
        var additionalTeamShortNames = DataManagingUtility<TextAsset>
            .LoadDataFromResources<TextAsset>(AdditionalTeamShortNamesFilePath)
            .text.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.None);
        var mainTeamIds = DataManagingUtility<TextAsset>
            .LoadDataFromResources<TextAsset>(MainTeamIdsFilePath)
            .text.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.None);
        var additionalTeamIds = DataManagingUtility<TextAsset>
            .LoadDataFromResources<TextAsset>(AdditionalTeamIdsFilePath)
            .text.Split(new[] {"\r\n", "\n", " "}, StringSplitOptions.None);
        // Euro league teams come from the database list in its own order; the other list is the
        // database teams whose ids appear in the additional id file, also in database order.
        var dataBaseEuroLeagueTeams = Singleton<ApplicationController>.Instance.DataBaseHolder.EuroLeagueTeamsList;
        var dataBaseChampionsLeagueTeams = GetDataTeams(additionalTeamIds);
        _requiredEuroLeagueTeams = new Team[dataBaseEuroLeagueTeams.Count];
        _requiredChampionsLeagueTeams = new Team[dataBaseChampionsLeagueTeams.Count];
        for (var i = 0; i < _requiredEuroLeagueTeams.Length; i++)
        {
            // FindIndex parses tokens in order until it finds this team's id. A non-numeric token
            // before the match throws FormatException, and an id missing from the file gives -1,
            // which then throws IndexOutOfRangeException on the short-name array.
            _requiredEuroLeagueTeams[i] = new Team(dataBaseEuroLeagueTeams[i].TeamId, dataBaseEuroLeagueTeams[i].Name,
                mainTeamShortNames[
                    mainTeamIds.ToList().FindIndex(v => Int32.Parse(v) == dataBaseEuroLeagueTeams[i].TeamId)],
                dataBaseEuroLeagueTeams[i].Difficulty);
        }

        for (var i = 0; i < _requiredChampionsLeagueTeams.Length; i++)
        {
            _requiredChampionsLeagueTeams[i] = new Team(dataBaseChampionsLeagueTeams[i].TeamId,
                dataBaseChampionsLeagueTeams[i].Name,
                additionalTeamShortNames[
                    additionalTeamIds.ToList().FindIndex(v => Int32.Parse(v) == dataBaseChampionsLeagueTeams[i].TeamId)],
                dataBaseChampionsLeagueTeams[i].Difficulty);
        }
    }

    private List<TeamsRankings> GetDataTeams(string[] ids)
    {
        var teams = new List<TeamsRankings>();
        // Ids are compared as strings, so a file token must equal TeamId.ToString() exactly; each
        // database team is added at most once, even if its id repeats in the file.
        for (var j = 0; j < Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList.Count; j++)
        {
            if (ids.ToList()
                .Contains(Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList[j].TeamId.ToString()))
            {
                teams.Add(Singleton<ApplicationController>.Instance.DataBaseHolder.TeamsList[j]);
            }
        }

        return teams;
    }

    private void SortTeamsInGroups()
    {
        // GetTeamsForPlayOff takes the first teams of each group after this sort.
        for (var i = 0; i < _groups.Length; i++)
        {
            _groups[i].Sort();
        }
    }

    private void SetCurrentMatch(Match<Team> match) => _currentMatch = match;

    private void SetUserTeam(Team team) => _userTeam = team;

    private void InitializeUserTeamGroup()
    {
        // Matches the user by TeamId rather than with ==; the result is null if no group holds the
        // user team.
        _userTeamGroup = _groups.ToList().Find(v => v.Teams.ToList().Exists(k => k.TeamId == _userTeam.TeamId));
    }


    private void InitializePlayOffStages()
    {
        _currentPlayOffStage = 0;
        _playOffStages = new PlayOffStage<Team>[_cupFeatures.PlayOffStagesCount];
    }

    public void PlayUserTeamGroupMatch()
    {
        SimulateUserMatch(LoadLastMatchResult(), LoadLastMatchHomeScore(), LoadLastMatchGuestScore());
        // Plays every unplayed group match that shares no team with the user's fixture; in a
        // four-team group these are the matches between the other two teams.
        SimulateUnPlayedOneDayMatchesInUserTeamGroup();
        if (OnMatchCompleted != null) OnMatchCompleted();
        _currentGroupMatchNumber++;
        // Clears the stored result so a repeated ContinueCup does not apply this match twice.
        SaveCurrentMatchResult(MatchResult.None, 0, 0);
        PrepareUserTeamMatch();
    }

    private void PrepareUserTeamMatch()
    {
        // Fixtures come back in the group's schedule order, so index 0 is the user's next match.
        var unplayedUserTeamMatches = GetUnplayedUserTeamMatchesInGroup();
        if (unplayedUserTeamMatches.Length == 0)
        {
            // With no user fixtures left, the tables are sorted for qualification, the event
            // fires, and nothing is saved here.
            SortTeamsInGroups();
            if (OnGroupStageCompleted != null)
            {
                OnGroupStageCompleted();
            }

            return;
        }

        SetCurrentMatch(unplayedUserTeamMatches[0]);
        SortTeamsInGroups();
        SaveCupData();
    }

    private void SetUserTeamCurrentMatchInPlayOff()
    {
        // If no match in the stage involves the user, _currentMatch keeps its earlier value.
        for (var i = 0; i < _playOffStages[_currentPlayOffStage].Matches.Length; i++)
        {
            if (IsUserMatch(_playOffStages[_currentPlayOffStage].Matches[i]))
                SetCurrentMatch(_playOffStages[_currentPlayOffStage].Matches[i]);
        }
    }

    private Match<Team>[] GetUnplayedUserTeamMatchesInGroup()
    {
        // && binds tighter than ||, so this keeps matches that are unplayed with the user at home,
        // or unplayed with the user away.
        return _userTeamGroup.Matches.ToList().FindAll(v =>
            v.Result == MatchResult.None && v.HomeTeam == _userTeam ||
            v.Result == MatchResult.None && v.GuestTeam == _userTeam).ToArray();
    }

    private void SimulateUserMatch(MatchResult matchResult, int homeScore, int guestScore)
    {
        // Writes the stored result and scores into the user's current match and adds it to the
        // global match counter.
        _currentMatch.SimulateMatch(matchResult, homeScore, guestScore);
        MatchesCounter.IncrementMatches();
    }

    private void SimulateUnPlayedOneDayMatchesInUserTeamGroup()
    {
        var unplayedMatches = _userTeamGroup.Matches.ToList().FindAll(v => v.Result == MatchResult.None);
        var uniqueMatches = unplayedMatches.FindAll(v =>
            v.HomeTeam != _currentMatch.HomeTeam && v.HomeTeam != _currentMatch.GuestTeam &&
            v.GuestTeam != _currentMatch.HomeTeam && v.GuestTeam != _currentMatch.GuestTeam);
        SimulateMatches(uniqueMatches);
    }

    private void SimulateGroupsMatches(bool includeUserGroup)
    {
        for (var i = 0; i < _groups.Length; i++)
        {
            if (!includeUserGroup && IsUserGroup(_groups[i])) continue;
            SimulateMatchesInGroup(_groups[i]);
        }
    }

    private static void SimulateMatchesInGroup(Group<Team> group)
    {
        SimulateMatches(group.Matches);
    }

    private static void SimulateMatches(IList<Match<Team>> matches)
    {
        for (var i = 0; i < matches.Count; i++)
        {
            matches[i].SimulateMatch();
        }
    }

    private bool IsUserGroup(Group<Team> group) => group == _userTeamGroup;
    private bool IsUserMatch(Match<Team> match) => match.HomeTeam == _userTeam || match.GuestTeam == _userTeam;

    private void SimulateCurrentPlayOffStageMatches(bool includeUserTeamMatch)
    {
        var matches = _playOffStages[_currentPlayOffStage].Matches;
        for (var i = 0; i < matches.Length; i++)
        {
            // The user's match is skipped by default, because its result comes from
            // SaveCurrentMatchResult rather than from simulation.
            if (!includeUserTeamMatch && IsUserMatch(matches[i])) continue;
            matches[i].SimulateMatch(true);
        }
    }

    private void StartFirstPlayOffStage()
    {
        // Example: four groups with two qualifiers each give eight teams; with sixteen teams in
        // the additional list, eight of them are drawn at random to make sixteen.
        var teamsForPlayOff = GetTeamsForPlayOff();
        if (!teamsForPlayOff.Contains(_userTeam))
        {
            if (OnUserLose != null) OnUserLose();
            _isActive = false;
            return;
        }

        var randomChampionsLeagueTeams =
            GetRandomChampionsLeagueTeams(_requiredChampionsLeagueTeams.Length - teamsForPlayOff.Length);
        var teams = teamsForPlayOff.ToList();
        teams.AddRange(randomChampionsLeagueTeams);
        teamsForPlayOff = teams.ToArray();
        // Sorted with Team's own comparison before the first PlayOffStage is built from them.
        Array.Sort(teamsForPlayOff);
        GeneratePlayOff(teamsForPlayOff);
    }

    private Team[] GetRandomChampionsLeagueTeams(int teamsCount)
    {
        // Filled with -1 so that no real index counts as used before the first draw.
        var usedRandomNumbers = Enumerable.Repeat(-1, Math.Max(teamsCount, 0)).ToArray();
        var randomTeams = new Team[teamsCount];
        for (int i = 0; i < teamsCount; i++)
        {
            var randomIndex = -1;
            while (randomIndex < 0 || usedRandomNumbers.ToList().Contains(randomIndex))
            {
                // Random.Range with int arguments excludes the upper bound, so randomIndex stays
                // within the champions league array; the loop retries until it hits an index not
                // yet used, so it never ends if teamsCount exceeds that array's length.
                randomIndex = Random.Range(0, _requiredChampionsLeagueTeams.Length);
            }

            randomTeams[i] = _requiredChampionsLeagueTeams[randomIndex];
            usedRandomNumbers[i] = randomIndex;
        }

        return randomTeams;
    }

    private void StartNextPlayOffStage()
    {
        SaveCurrentMatchResult(MatchResult.None, 0, 0);
        // When the index is already past the last stage there is nothing to build, so the cup just
        // ends.
        if (_currentPlayOffStage == _cupFeatures.PlayOffStagesCount)
        {
            _isActive = false;
            return;
        }

        // Winners keep the order of the matches, and the next stage is built from them in that
        // order.
        var winners = GetPlayOffStageWinners(_playOffStages[_currentPlayOffStage].Matches);
        if (!winners.Contains(_userTeam))
        {
            if (OnUserLose != null) OnUserLose();
            _isActive = false;
            return;
        }

        if (!_isActive) return;
        GenerateNextPlayOffStage(winners);
    }


    /// <summary>
    /// Raises OnFinalMatchLeft when the current stage is the last one; it changes no state.
    /// </summary>
    public void CheckForFinalMatch()
    {
        if (_currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1)
        {
            if (OnFinalMatchLeft != null) OnFinalMatchLeft();
        }
    }

    private void CheckForFinalMatchResult()
    {
        // The final is the stage at index PlayOffStagesCount - 1. Results are read from the home
        // side, so a user playing as guest wins on Lose, and a Draw in the final raises
        // OnUserLose.
        if (_currentPlayOffStage >= _cupFeatures.PlayOffStagesCount - 1 && _currentMatch.Result != MatchResult.None)
        {
            _isActive = false;
            if ((_currentMatch.HomeTeam == _userTeam && _currentMatch.Result == MatchResult.Won) ||
                (_currentMatch.GuestTeam == _userTeam && _currentMatch.Result == MatchResult.Lose))
            {
                if (OnUserWon != null) OnUserWon();
            }
            else
            {
                if (OnUserLose != null) OnUserLose();
            }
        }
    }

    private void GeneratePlayOff(Team[] teams) => _playOffStages[_currentPlayOffStage] = new PlayOffStage<Team>(teams, true);

    private void GenerateNextPlayOffStage(Team[] teams) =>
        _playOffStages[_currentPlayOffStage + 1] = new PlayOffStage<Team>(teams, false);

    private Team[] GetTeamsForPlayOff()
    {
        // Example: 4 groups with 2 qualifiers each give an 8-slot array, filled group by group
        // with the top two of each table.
        var teams = new Team[_cupFeatures.GroupsCount * _cupFeatures.TeamsInGroupToPlayOffCount];
        var teamIndex = 0;
        for (var i = 0; i < _groups.Length; i++)
        {
            for (var j = 0; j < _cupFeatures.TeamsInGroupToPlayOffCount; j++)
            {
                teams[teamIndex++] = _groups[i].Teams[j];
            }
        }

        return teams;
    }


    private static Team[] GetPlayOffStageWinners(IList<Match<Team>> matches)
    {
        var winners = new Team[matches.Count];
        for (var i = 0; i < matches.Count; i++)
        {
            if (matches[i].Result == MatchResult.Won)
            {
                // A draw counts as a guest win here, because only Won picks the home team.
                winners[i] = matches[i].HomeTeam;
            }
            else
            {
                winners[i] = matches[i].GuestTeam;
            }
        }

        return winners;
    }

    private void GenerateGroups()
    {
        var potIndex = 0;
        // The second pot reaches up to the user's level when that is above the configured maximum,
        // so a stronger user team is still drawn.
        var maxTeamLevel =
            _cupFeatures.MaxTeamLevel < _userTeam.Level ? _userTeam.Level : _cupFeatures.MaxTeamLevel;
        // Example: MaxTeamLevel 3 puts levels 0 and 1 in the first pot and levels 2 to 3 in the
        // second, because 3 / 2 is 1 in integer division.
        var firstGroupTeams = RandomExtensions.Shuffle(new System.Random(), GetTeamsByLevelRange(0, _cupFeatures.MaxTeamLevel / 2));
        var secondGroupTeams =
            RandomExtensions.Shuffle(new System.Random(), GetTeamsByLevelRange((_cupFeatures.MaxTeamLevel / 2 + 1), maxTeamLevel));
        // Only one team moves per call. The user's pot is chosen after this step because the moved
        // team may be the user's own.
        if (firstGroupTeams.Length < secondGroupTeams.Length)
            BalanceArrays(ref firstGroupTeams, ref secondGroupTeams);
        // A pot may hold more teams than the groups take, so the user team is swapped into a
        // random slot that is taken.
        var userPot = firstGroupTeams.Contains(_userTeam) ? firstGroupTeams : secondGroupTeams;
        // If the user team is in neither pot, IndexOf returns -1 and the swap below throws.
        var userIndex = Array.IndexOf(userPot, _userTeam);
        // Example: 4 groups of 4 give slots 0 to 7, the part of each pot that the group loop
        // reads.
        var userSlot = Random.Range(0, _cupFeatures.GroupsCount * _cupFeatures.TeamsInGroupCount / 2);
        (userPot[userIndex], userPot[userSlot]) = (userPot[userSlot], userPot[userIndex]);

        for (var i = 0; i < _cupFeatures.GroupsCount; i++)
        {
            var insertedTeams = new Team[_cupFeatures.TeamsInGroupCount];
            for (var j = 0; j < _cupFeatures.TeamsInGroupCount / 2; j++)
            {
                insertedTeams[j] = firstGroupTeams[potIndex];
                // Each group gets first-pot teams at the front and second-pot teams filled from
                // the back, so potIndex draws from both pots together.
                insertedTeams[_cupFeatures.TeamsInGroupCount - 1 - j] = secondGroupTeams[potIndex];
                potIndex++;
            }

            // Group size is taken from CupParameters.TeamsInGroup rather than from the features.
            _groups[i] = new Group<Team>(insertedTeams, CupParameters.TeamsInGroup);
        }
    }

    private void BalanceArrays(ref Team[] first, ref Team[] second)
    {
        // Takes the first second-pot team at or below the user's level; if there is none, Find
        // returns null and the next line throws NullReferenceException.
        var teamToChange = second.ToList().Find(v => v.Level <= _userTeam.Level);
        var teamIndex = second.ToList().FindIndex(v => v.TeamId == teamToChange.TeamId);
        var firstTeams = first.ToList();
        var secondTeams = second.ToList();
        firstTeams.Add(teamToChange);
        first = firstTeams.ToArray();
        secondTeams.RemoveAt(teamIndex);
        second = secondTeams.ToArray();
    }

    private Team[] GetTeamsByLevelRange(int startIndex, int endIndex)
    {
        var teams = new List<Team>();
        // Both ends are included; an empty array comes back when startIndex exceeds endIndex.
        for (int i = startIndex; i < endIndex + 1; i++)
        {
            teams.AddRange(GetTeamsByLevel(i));
        }

        return teams.ToArray();
    }

    private Team[] GetTeamsByLevel(int level)
    {
        return _requiredEuroLeagueTeams.ToList().FindAll(v => v.Level == level).ToArray();
    }

    /// <summary>
    /// Stores the user's result and score in PlayerPrefs for ContinueCup, PlayUserTeamGroupMatch
    /// and GoToNextPlayOffStage to read; storing None with 0-0 marks that no result is waiting.
    /// </summary>
    public void SaveCurrentMatchResult(MatchResult matchResult, int homeScore, int guestScore)
    {
        PlayerPrefs.SetInt(CupParameters.LastMatchResultSaveKey, (int) matchResult);
        PlayerPrefs.SetInt(CupParameters.LastMatchHomeScoreSaveKey, homeScore);
        PlayerPrefs.SetInt(CupParameters.LastMatchGuestScoreSaveKey, guestScore);
    }

    /// <summary>
    /// A missing key reads as 0, cast to MatchResult.
    /// </summary>
    private MatchResult LoadLastMatchResult() => (MatchResult) PlayerPrefs.GetInt(CupParameters.LastMatchResultSaveKey);

    private int LoadLastMatchHomeScore() => PlayerPrefs.GetInt(CupParameters.LastMatchHomeScoreSaveKey);

    private int LoadLastMatchGuestScore() => PlayerPrefs.GetInt(CupParameters.LastMatchGuestScoreSaveKey);

    private void SaveCupData()
    {
        // Packing first keeps the snapshot in step with the live fields; after the write,
        // isCupStarted is set to 1, which CupMarker reports.
        PackCupData();

        DataManagingUtility<CupData>.SaveDataWithBinarryFormatter(_cupData, CupFilePath);

        SetCupStateMarker();
    }

    private void LoadCupData()
    {
        // With no saved file the method returns and the current fields keep their values.
        if (!DataManagingUtility<CupData>.DataExists(CupFilePath))
            return;
        _cupData = DataManagingUtility<CupData>.LoadDataWithBinarryFormatter(CupFilePath);
        UnPackCupData();
    }

    private void PackCupData()
    {
        _cupData.AllTeams = _requiredEuroLeagueTeams;
        _cupData.AdditionalTeams = _requiredChampionsLeagueTeams;
        _cupData.CurrentMatch = _currentMatch;
        _cupData.CurrentPlayOffStage = _currentPlayOffStage;
        _cupData.Groups = _groups;
        _cupData.IsActive = _isActive;
        _cupData.PlayOffStages = _playOffStages;
        _cupData.CurrentGroupMatchNumber = _currentGroupMatchNumber;
        _cupData.UserTeam = _userTeam;
        _cupData.UserTeamGroup = _userTeamGroup;
        _cupData.CupFeatures = _cupFeatures;
        // Stored in the file only; UnPackCupData does not read it back, because the property is
        // recomputed from the user group.
        _cupData.GroupStageIsCompleted = GroupStageIsCompleted;
    }

    private void UnPackCupData()
    {
        _requiredEuroLeagueTeams = _cupData.AllTeams;
        _requiredChampionsLeagueTeams = _cupData.AdditionalTeams;
        _currentMatch = _cupData.CurrentMatch;
        _currentPlayOffStage = _cupData.CurrentPlayOffStage;
        _groups = _cupData.Groups;
        _isActive = _cupData.IsActive;
        _playOffStages = _cupData.PlayOffStages;
        _currentGroupMatchNumber = _cupData.CurrentGroupMatchNumber;
        _userTeam = _cupData.UserTeam;
        _userTeamGroup = _cupData.UserTeamGroup;
        // The snapshot's CupStatistics is neither packed nor unpacked, so statistics live only in
        // the static _cupStatistics.
        _cupFeatures = _cupData.CupFeatures;
    }

    public void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        UpdateCupStatistics(uncommonMatchStatistics);
    }

    private void UpdateCupStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        // Adds each match's totals, and Matches counts one per call.
        _cupStatistics.Shots += uncommonMatchStatistics.Shots;
        _cupStatistics.Goals += uncommonMatchStatistics.Goals;
        _cupStatistics.Missed += uncommonMatchStatistics.Missed;
        _cupStatistics.Matches += 1;
    }
    private void ClearCup()
    {
        // Deletes the save, sets the marker to 0, clears the same path again for the statistics
        // type, starts fresh statistics and clears the stored result; IsActive and the other
        // fields are not reset.
        DataManagingUtility<CupData>.ClearData(CupFilePath);
        PlayerPrefs.SetInt("isCupStarted", 0);
        DataManagingUtility<CupStatistics>.ClearData(CupFilePath);
        _cupStatistics = new CupStatistics();
        SaveCurrentMatchResult(MatchResult.None, 0, 0);
    }

    private void SetCupStateMarker()
    {
        PlayerPrefs.SetInt("isCupStarted", 1);
    }

    /// <summary>
    /// Reads 1 after any SaveCupData, and 0 after ClearCup or if the key was never set.
    /// </summary>
    private int GetCupMarker()
    {
        return PlayerPrefs.GetInt("isCupStarted");
    }

    private void SaveCurrentCupTournamentInfo()
    {
        PlayerStatisticsHandler.SetCurrentCupTournament(_cupFeatures.TournamentType);
    }


    public bool FinalMatch() => _currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1;

    public void SaveCompetitionFeatures()
    {
        TournamentsStorage.Instance.SetCupFeature(_cupFeatures);
    }

    public void SetCompetitionResult(TournamentResult tournamentResult)
    {
        // Changes only the cup's own copy of the settings, which SaveCompetitionFeatures hands to
        // TournamentsStorage.
        _cupFeatures.LasTournamentResult = tournamentResult;
    }
}

/// <summary>
/// Serializable snapshot of every Cup field, written and read as a whole by SaveCupData and
/// LoadCupData.
/// </summary>
[Serializable]
public class CupData
{
    public Team[] AllTeams;
    public Team[] AdditionalTeams;


    public Team UserTeam;
    public Match<Team> CurrentMatch;
    public Group<Team> UserTeamGroup;
    public Group<Team>[] Groups;
    public PlayOffStage<Team>[] PlayOffStages;

    public int CurrentPlayOffStage;
    public int CurrentGroupMatchNumber;

    public bool IsActive;
    public bool GroupStageIsCompleted;

    public CupFeatures CupFeatures;
    public CupStatistics CupStatistics;

    public CupData()
    {
    }
}

/// <summary>
/// Settings for one cup; the group draw, qualification and stage count all read a copy of it held
/// by Cup.
/// </summary>
[Serializable]
public class CupFeatures : CompetitionFeatures
{
    public int MaxTeamLevel;
    public int TeamsInGroupCount;
    public int GroupsCount;
    public int TeamsInGroupToPlayOffCount;
    public int PlayOffStagesCount;
    public TournamentResult LasTournamentResult;
    public bool IsUnlocked;
    public int PriceToUnlock;

    public CupFeatures()
    {
    }

    /// <summary>
    /// After the base constructor, copies TournamentType and Reward along with the cup's own
    /// fields.
    /// </summary>
    public CupFeatures(CupFeatures competitionFeatures) : base(competitionFeatures)
    {
        TournamentType = competitionFeatures.TournamentType;
        MaxTeamLevel = competitionFeatures.MaxTeamLevel;
        TeamsInGroupCount = competitionFeatures.TeamsInGroupCount;
        GroupsCount = competitionFeatures.GroupsCount;
        TeamsInGroupToPlayOffCount = competitionFeatures.TeamsInGroupToPlayOffCount;
        PlayOffStagesCount = competitionFeatures.PlayOffStagesCount;
        LasTournamentResult = competitionFeatures.LasTournamentResult;
        IsUnlocked = competitionFeatures.IsUnlocked;
        PriceToUnlock = competitionFeatures.PriceToUnlock;
        Reward = competitionFeatures.Reward;
    }
}

/// <summary>
/// Fixed values; in this file TeamsInGroup sizes every Group, and the three keys name the
/// PlayerPrefs entries for the stored user result.
/// </summary>
public static class CupParameters
{
    public static readonly int MaxTeamLevel = 3;

    public static readonly int TeamsInMatchCount = 2;
    public static readonly int TeamsInGroup = 4;

    public static readonly int WinPoints = 3;
    public static readonly int DrawPoints = 1;

    public static readonly int PlayOffStages = 4;

    public static readonly string LastMatchResultSaveKey = "lastMatchResult";
    public static readonly string LastMatchHomeScoreSaveKey = "lastMatchHomeScore";
    public static readonly string LastMatchGuestScoreSaveKey = "lastMatchGuestScore";
}

[Serializable]
public class CupStatistics : CompetitionStatistics
{
}

/// <summary>
/// Holds Text references assigned in the Unity inspector through SerializeField and exposes them
/// read-only.
/// </summary>
[Serializable]
public class CupStatisticsView
{
    [SerializeField] private Text _matchesValue;
    [SerializeField] private Text _shotsValue;
    [SerializeField] private Text _missesValue;
    [SerializeField] private Text _goalsValue;

    public Text MatchesValue => _matchesValue;
    public Text ShotsValue => _shotsValue;
    public Text MissesValue => _missesValue;
    public Text GoalsValue => _goalsValue;
}

/// <summary>
/// Groups the inspector-assigned title, match, group and play-off views for one cup screen.
/// </summary>
[Serializable]
public class CupView
{
    [SerializeField] private Text _titleHolder;
    [SerializeField] private MatchView _currentMatchView;
    [SerializeField] private GroupView _groupView;
    [SerializeField] private PlayOffView _playOffView;

    public MatchView Match => _currentMatchView;

    public GroupView Group => _groupView;

    public PlayOffView PlayOff => _playOffView;

    /// <summary>
    /// Writes the title straight into the assigned Text.
    /// </summary>
    public void SetCupTitle(string title)
    {
        _titleHolder.text = title;
    }
}
