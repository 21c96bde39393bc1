/*
 * Names every UI screen, from menus and competition stages to the in-match HUD and result screens;
 * Empty is the first member, so an unset ScreenType field holds Empty.
 */
namespace Assets.Content.Scripts.Core.UI.Screens
{
    public enum ScreenType
    {
        Empty,
        Start,
        Options,
        TeamSelection,
        CupSelection,
        GroupStage,
        PlayOff,
        LeageTable,
        NextMatch,
        Store,
        Defeat,
        SecondPlace,
        Victory,
        RatingScreen,
        NewGameWarningScreen,
        LoginScreen,
        LoadingScreen,
        NoInternetScreen,
        CountrySelectionScreen,
        QuickLoadingScreen,
        HallOfFameScreen,
        CriticalUpdateScreen,
        SeasonCompletedScreen,
        HUDScreen,
        PauseScreen,
        QuitScreen,
        RematchScreen,
        ResultScreen,
        TutorialScreen
    }
}
