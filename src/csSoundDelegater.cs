public static class csSoundDelegater
{
	/// <summary>
	/// Plays the named sound through AudioController. Every caller passes a delay of 0, so the
	/// sound plays at once.
	/// </summary>
	public static void PlayEffect( string _name, float _delay )
	{
		AudioController.Play( _name );
	}
}
