using UnityEngine;

/// <summary>
/// The bottom UI of the play screen; csPlayGameController only holds it.
/// </summary>
public class csUIBottomController : MonoBehaviour
{
}
