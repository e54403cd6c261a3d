// Stands in for NGUI's UIInput: a text field whose typed text is value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
