/*
 * Shows a restart-match screen: Initialize fills the serialized match view with the given match's
 * team names, icons and score, then activates the GameObject, and Close hides it.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.System;

namespace Assets.Content.Scripts.Core.UI.Screens.RestartMatch
{
    public class RestartMatchScreen : MonoBehaviour
    {
        [SerializeField] private MatchView _currentMatchView;

        public void Initialize(global::Match<Team> match)
        {
            // The view is filled before the object is activated, so the screen appears already
            // showing this match.
            UpdateMatchView(match);
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        private void UpdateMatchView(global::Match<Team> match)
        {
            _currentMatchView.SetHomeTeamName(match.HomeTeam.ShortName);
            _currentMatchView.SetGuestTeamName(match.GuestTeam.ShortName);

            _currentMatchView.SetHomeTeamIcon(ApplicationController.Instance.ContentProvider.GetTeamIcon(match.HomeTeam.TeamId));
            _currentMatchView.SetGuestTeamIcon(ApplicationController.Instance.ContentProvider.GetTeamIcon(match.GuestTeam.TeamId));

            // Scores come from the MatchLogic singleton rather than the passed match: the home
            // side shows CountGoalMe and the guest side shows CountGoalAi.
            _currentMatchView.SetHomeScore(MatchLogic.Instance.CountGoalMe);
            _currentMatchView.SetGuestScore(MatchLogic.Instance.CountGoalAi);
        }
    }
}
