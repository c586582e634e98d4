/// <summary>
/// Plus button sizes; values start at zero with standard last.
/// </summary>
public enum AN_PlusBtnSize
{
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}
