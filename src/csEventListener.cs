/*
 * Base component whose virtual Listener ignores each tag and info unless overridden.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEventListener : MonoBehaviour 
{
    public virtual void Listener(string _tag, Dictionary<string, string> _info = null) {}
}
