/// <summary>
/// Banner sizes start at 1, so default(GADBannerSize) names no member.
/// </summary>
public enum GADBannerSize
{
	BANNER = 1,
	
	SMART_BANNER = 2,

	FULL_BANNER = 3,
	
	LEADERBOARD = 4,

	MEDIUM_RECTANGLE = 5
}
