/// <summary>
/// Leaderboard collections: global or friends, with global the default value.
/// </summary>
public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
	
}
