/*
 * Builds Resources paths from an id, so each asset must sit in a Resources folder under its
 * number; for example, team 7's icon loads from TeamIcons/7. Names come from the shared database
 * holder.
 */
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// Art and names looked up by id: team icons, kits and names, boots and country flags.
    /// </summary>
    public class ContentProvider
    {
        private readonly DataBaseHolder _dataBaseHolder;

        public ContentProvider(DataBaseHolder dataBaseHolder)
        {
            _dataBaseHolder = dataBaseHolder;
        }

        /// <summary>
        /// Resources.Load returns null when no asset of that type has the path.
        /// </summary>
        public Sprite GetTeamIcon(int teamId) => Resources.Load<Sprite>($"TeamIcons/{teamId}");

        /// <summary>
        /// The id must be present in TeamsList; the first team with that id is used.
        /// </summary>
        public string GetTeamName(int teamId) => _dataBaseHolder.TeamsList.Find(v => v.TeamId == teamId).Name;

        public Texture2D GetPlayerModelTexture(int teamId) => Resources.Load<Texture2D>($"Kits/{teamId}");

        public Texture2D GetPlayerBootsTexture(int index) => Resources.Load<Texture2D>($"Boots/{index}");

        public Sprite GetCountryFlag(int countryId) => Resources.Load<Sprite>($"Flags/{countryId}");
    }
}
