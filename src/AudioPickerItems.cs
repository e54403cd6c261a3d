using UnityEngine;

/// <summary>
/// How the audio sub-items are picked.
/// </summary>

public enum AudioPickSubItemMode
{
	/// <summary>
	/// Disabled is 0, so a new item picks no sub-item until a mode is set.
	/// </summary>
	Disabled,
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst,
	RandomNotSameTwiceOddsEvens,
}

/// <summary>
/// What the sub-item contains, sound or other pickers.
/// </summary>

public enum AudioSubItemType
{
	Clip,
	Item,
}
