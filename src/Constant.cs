/// <summary>
/// Shared enums and ID strings: languages, maps, game modes, and the achievement and leaderboard
/// IDs passed to the social layer.
/// </summary>
public enum eLanguage
{
    None,
    Korean,
    English,
    Japanese,
    ChineseSimplified,
    ChineseTraditional,
    Spanish,
    Vietnamese,
    Thai
}

/// <summary>
/// Each map value is the 1-based index of its first food, nine apart; UpgradeMng shows nine foods
/// from there, so Map02 = 10 covers foods 10 to 18.
/// </summary>
public enum eMap
{
    Map01 =  1,
    Map02 = 10,
    Map03 = 19,
    Map04 = 28,
    Map05 = 37,
    Max   = 46
}

public enum eGameMode
{
    Home,
    Truck,
    Food,
    Shop,
    MiniGame,
    Tutorial
}

public static class GPGSIds
{
	public const string achievement_first_cook = "ACHIEVEMENT_FIRST_COOK_ID";
	public const string achievement_sous_chef = "ACHIEVEMENT_SOUS_CHEF_ID";
	public const string leaderboard_popular_foodtruck = "LEADERBOARD_POPULAR_FOODTRUCK_ID";
	public const string achievement_master_chef = "ACHIEVEMENT_MASTER_CHEF_ID";
	public const string achievement_demi_chef = "ACHIEVEMENT_DEMI_CHEF_ID";
	public const string achievement_kitchen_helper = "ACHIEVEMENT_KITCHEN_HELPER_ID";
	public const string leaderboard_huge_hamburger = "LEADERBOARD_HUGE_HAMBURGER_ID";
}
