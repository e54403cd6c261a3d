/// <summary>
/// Three padding modes; Transparent is 0 and thus the default.
/// </summary>
public enum SpPadStyle
{
	Transparent,
	Clamp,
	Repeat,
}
