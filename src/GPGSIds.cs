/// <summary>
/// Constant identifier strings for achievements and one leaderboard. Each field name joins an
/// achievement family (match winner, goalscorer, champion) with a numeric suffix. Because the
/// fields are const, their values are compiled into every caller, so code that uses a field has to
/// be recompiled before a changed value takes effect. Renaming a field breaks every reference to
/// it.
/// </summary>
public static class GPGSIds { 
public const string 
achievement_match_winner__10 = "ACHIEVEMENT_MATCH_WINNER_10_ID", 
achievement_goalscorer__1 = "ACHIEVEMENT_GOALSCORER_1_ID", 
achievement_goalscorer__10 = "ACHIEVEMENT_GOALSCORER_10_ID", 
achievement_goalscorer__5 = "ACHIEVEMENT_GOALSCORER_5_ID", 
achievement_goalscorer__100 = "ACHIEVEMENT_GOALSCORER_100_ID", 
achievement_champion__2 = "ACHIEVEMENT_CHAMPION_2_ID", 
achievement_champion__5 = "ACHIEVEMENT_CHAMPION_5_ID", 
achievement_match_winner__20 = "ACHIEVEMENT_MATCH_WINNER_20_ID", 
achievement_goalscorer__50 = "ACHIEVEMENT_GOALSCORER_50_ID", 
leaderboard_best_players = "LEADERBOARD_BEST_PLAYERS_ID", 
achievement_match_winner__1 = "ACHIEVEMENT_MATCH_WINNER_1_ID", 
achievement_match_winner__2 = "ACHIEVEMENT_MATCH_WINNER_2_ID", 
achievement_champion__1 = "ACHIEVEMENT_CHAMPION_1_ID", 
achievement_match_winner__15 = "ACHIEVEMENT_MATCH_WINNER_15_ID", 
achievement_champion__10 = "ACHIEVEMENT_CHAMPION_10_ID", 
achievement_goalscorer__20 = "ACHIEVEMENT_GOALSCORER_20_ID";
}
