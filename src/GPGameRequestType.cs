/// <summary>
/// Request types start at 1, so the default value is unnamed.
/// </summary>
public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2
	
}
