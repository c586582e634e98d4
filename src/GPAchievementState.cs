/// <summary>
/// Achievement visibility states: unlocked, revealed or hidden, numbered from zero.
/// </summary>
public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
