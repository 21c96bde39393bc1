using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    /// <summary>
    /// The picked team on the start screen: name, icon and "N of total".
    /// </summary>
    [Serializable]
    public class TeamInStartScreenView
    {
        [SerializeField] private Text _teamNameHolder;
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _currentTeamNumberHolder;
        [SerializeField] private Text _totalTeamsNumberHolder;

        public Text TeamNameHolder => _teamNameHolder;
        public Image TeamIconHolder => _teamIconHolder;
        public Text CurrentTeamNumberHolder => _currentTeamNumberHolder;
        public Text TotalTeamsNumberHolder => _totalTeamsNumberHolder;
    }
}
