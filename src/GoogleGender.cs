/// <summary>
/// Gender values with Unknown first, so it is the default.
/// </summary>
public enum GoogleGender
{
	Unknown,
	Male,
	Female
}
