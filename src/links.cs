/// <summary>
/// Addresses the menu and HUD open. The real pages are not in the project, so these are placeholders.
/// </summary>
public static class links {

	public static string rate_us_link = "https://example.com/store/game";
	public static string fb_link = "https://example.com/facebook/game";
	public static string more_games_link = "https://example.com/store/publisher";
	public static string privacy_link = "https://example.com/privacy";
}
