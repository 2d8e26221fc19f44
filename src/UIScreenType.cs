/// <summary>
/// Lists the menu screens; Scenes builds one UIScreen per value.
/// </summary>
public enum UIScreenType
{
	Main,
	Settings,
	DailyBonus,
	Arsenal,
	Store,
	UserProfile
}
