using UnityEngine;

/// <summary>
/// The component on the play screen's bottom UI, referenced by csPlayGameController.
/// </summary>
public class csUIBottomController : MonoBehaviour
{
}
