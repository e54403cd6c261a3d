using UnityEngine;

/// <summary>
/// Plays the default button sound for buttons wired to it (the costume entries).
/// </summary>
public class csUIButtonAudioManager : MonoBehaviour
{
    public void OnClickButtonPlaySound()
    {
        csSoundDelegater.PlayEffect("Snd_Button_Default_New", 0.0f);
    }
}
