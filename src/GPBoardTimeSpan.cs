/// <summary>
/// Leaderboard spans have explicit values: TODAY is 0, ALL_TIME is 2.
/// </summary>
public enum GPBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
	
}
