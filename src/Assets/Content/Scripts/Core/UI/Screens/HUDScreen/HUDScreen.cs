/*
 * Runs the in-match overlay: team names and icons for the user and the opponent, a row of shot
 * markers per side, and a home or guest match-ball animation. Initialize works out which side of
 * the current competition match belongs to the user and fills the header from that. During play,
 * ResetMatchStatistics clears both rows, and SetUserStatistics or SetAIStatistics mark one turn at
 * a time. InitializeMatchBall and DeactivateMatchBall show and hide the whole overlay object
 * together with the ball.
 */
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.HUDScreen
{
    public class HUDScreen : MonoBehaviour, IScreen
    {
        #region Fields
        // References
        [SerializeField]
        private UIController _uiController;

        // UI panels
        [SerializeField]
        private Image[] _userTeamShots;

        [SerializeField]
        private Image[] _aiTeamShots;

        [SerializeField]
        private Sprite _shotInGoal;

        [SerializeField]
        private Sprite _shotMissed;

        /// <summary>
        /// Placeholder sprite for turns not yet taken, set on every marker by ResetShots.
        /// </summary>
        [SerializeField]
        private Sprite _shotAbsend;

        [SerializeField]
        private Image _userTeamIcon;

        [SerializeField]
        private Image _aiTeamIcon;

        [SerializeField]
        private Image _matchBallIconHome;

        [SerializeField]
        private Image _matchBallIconGuest;

        [SerializeField]
        private Text _userTeamName;

        [SerializeField]
        private Text _aiTeamName;

        [SerializeField] 
        private GameObject _matchBallHome;

        [SerializeField]
        private GameObject _matchBallGuest;

        // Animator
        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Filled by SetTeamModels and read by InitializeTeam, so SetTeamModels must run first.
        /// </summary>
        private Team _userTeam;
        private Team _aiTeam;
        #endregion


        #region Initialize
        public void Initialize()
        {
            SetTeamModels();

            InitializeTeam(_userTeam, _userTeamName, _userTeamIcon);
            InitializeTeam(_aiTeam, _aiTeamName, _aiTeamIcon);
        }
        #endregion


        #region Match Statistics
        public void ResetMatchStatistics()
        {
            ResetShots(_userTeamShots);
            ResetShots(_aiTeamShots);
        }

        public void SetUserStatistics(bool[] shotInfos, int turn)
        {
            SetShot(_userTeamShots, shotInfos, turn);
        }

        public void SetAIStatistics(bool[] shotInfos, int turn)
        {
            SetShot(_aiTeamShots, shotInfos, turn);
        }

        void SetShot(global::System.Collections.Generic.IList<Image> shotViews, global::System.Collections.Generic.IList<bool> shotInfos, int turn)
        {
            // Turns past the regular count wrap round: index = turn - TurnsPerMatch * (turn /
            // TurnsPerMatch), which is the remainder. With five turns per match, turn 7 uses slot
            // 7 - 5 * 1 = 2. The same wrapped index reads shotInfos, so it must hold at least
            // TurnsPerMatch entries.
            if (turn > MatchLogic.TurnsPerMatch - 1)
            {
                shotViews[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)].sprite =
                    shotInfos[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)] ?
                    _shotInGoal : _shotMissed;
            }
            else
                shotViews[turn].sprite = shotInfos[turn] ? _shotInGoal : _shotMissed;
        }

        void ResetShots(global::System.Collections.Generic.IList<Image> shotViews)
        {
            for (int i = 0; i < shotViews.Count; i++)
                shotViews[i].sprite = _shotAbsend;
        }

        void ResetCompletedShots(global::System.Collections.Generic.IList<Image> shotViews)
        {
            for (int i = 0; i < shotViews.Count; i++)
                shotViews[i].gameObject.SetActive(false);
        }
        #endregion


        #region Teams Initialization
        void InitializeTeam(Team team, Text curentTeamName, Image curentTeamIcon)
        {
            curentTeamIcon.sprite = _uiController.GetContentProvider.GetTeamIcon(team.TeamId);
            curentTeamName.text = team.ShortName;
        }

        void SetTeamModels()
        {
            ICompetition competition = _uiController.GetGameManager.CurrentCompetition;

            global::Match<Team> match = competition.CurrentUserMatch;
            Team userTeam = competition.UserTeam;

            // Compares object identity, not TeamId. If the home team is not the same object as the
            // user team, the user is taken to be the guest.
            if (ReferenceEquals(match.HomeTeam, userTeam))
            {
                _userTeam = userTeam;
                _aiTeam = match.GuestTeam;
            }
            else
            {
                _userTeam = match.GuestTeam;
                _aiTeam = match.HomeTeam;
            }

            // Ball icons follow home and guest, not user and opponent.
            _matchBallIconHome.sprite = _uiController.GetContentProvider.GetTeamIcon(match.HomeTeam.TeamId);
            _matchBallIconGuest.sprite = _uiController.GetContentProvider.GetTeamIcon(match.GuestTeam.TeamId);
        }
        #endregion


        #region Match Ball
        public void InitializeMatchBall(Sprite teamIcon, bool isHomeTeam)
        {
            // Activates the whole overlay object, which DeactivateMatchBall hides again.
            gameObject.SetActive(true);

            if (isHomeTeam)
                SetHomeMatchBall(teamIcon);
            else
                SetGuestMatchBall(teamIcon);
        }

        public void DeactivateMatchBall()
        {
            gameObject.SetActive(false);
            // Both balls are switched off so the next InitializeMatchBall shows only the side it
            // asks for.
            _matchBallHome.SetActive(false);
            _matchBallGuest.SetActive(false);
        }

        void SetHomeMatchBall(Sprite teamIcon)
        {
            _matchBallHome.SetActive(true);
            // The trigger names must match parameters defined in the animator controller.
            _animator.SetTrigger("homeTrigger");
        }

        void SetGuestMatchBall(Sprite teamIcon)
        {
            _matchBallGuest.SetActive(true);
            _animator.SetTrigger("guestTrigger");
        }
        #endregion
    }
}
