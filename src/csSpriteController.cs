using UnityEngine;

/// <summary>
/// The play screen's sprite holder; csPlayGameController only holds it.
/// </summary>
public class csSpriteController : MonoBehaviour
{
}
