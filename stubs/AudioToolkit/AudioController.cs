// Stands in for the audio toolkit's AudioController: there is no sound here, so Play logs what
// would sound.
using UnityEngine;

public static class AudioController
{
	public static void Play(string audioID)
	{
		Debug.Log("AudioController.Play: " + audioID);
	}
}
