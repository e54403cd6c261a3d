using UnityEngine;

/// <summary>
/// The component on the play screen's sprite holder, referenced by csPlayGameController.
/// </summary>
public class csSpriteController : MonoBehaviour
{
}
