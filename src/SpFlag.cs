/// <summary>
/// Bit flags, so JustCreated and MarkedForDestruction can be set together; None is 0.
/// </summary>
[System.Flags]
public enum SpFlag
{
	/// <summary>
	/// None
	/// </summary>

	None = 0,

	JustCreated = 1 << 0,

	MarkedForDestruction = 1 << 1,
}
