// Stands in for NGUI's UICamera: the event camera, whose mouse and touch input can be switched off.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
}
