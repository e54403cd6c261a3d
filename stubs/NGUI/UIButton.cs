// Stands in for NGUI's UIButton; the scenes bind its clicks to methods by name.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
