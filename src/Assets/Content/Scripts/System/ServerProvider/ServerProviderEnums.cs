/*
 * Status enums for server work: stages of a data update, which download is in progress, which
 * request is running, and whether a response succeeded; each of the four ends with a Default
 * member.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public enum ServerDataUpdateStatus
    {
        Start,
        LoadDataBase,
        Authorization,
        DataSynchronization,
        End,
        Default
    }

    public enum ServerProvideDownloadIndicator
    {
        DataBase,
        CheckContent,
        Arts,
        Sounds,
        Configs,
        Default
    }

    /// <summary>
    /// Lists the game-logic calls such as AddNewId and SetRankings alongside the loading, hash and
    /// ranking queries.
    /// </summary>
    public enum ServerProviderCurrentReques
    {
        AddNewId,
        ChangeCountry,
        GetTeamRankings,
        GetCountryRankings,
        GetPlayerInfo,
        GetPlayerStatistic,
        SetRankings,
        SetPlayerStatistic,
        CheckFirstStart,
        CheckVersion,
        LoadDataBase,
        LoadContent,
        LoadArtHash,
        LoadSoundHash,
        LoadConfigsHash,
        Registration,
        Authorization,
        GetWorldRankings,
        GetSeasonEndTime,
        GetSeasonFinalData,
        GetAllSeasonInfo,
        Default
    }

    public enum ServerProviderResponseStatus
    {
        Done,
        Error,
        Default
    }
}
