public static class csSoundDelegater
{
	/// <summary>
	/// Plays the named sound through AudioController at once; _delay is not read.
	/// </summary>
	public static void PlayEffect( string _name, float _delay )
	{
		AudioController.Play( _name );
	}
}
