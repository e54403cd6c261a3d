// Stands in for NGUI's UILabel: a text label with an outline/shadow (effect) colour.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color effectColor = Color.black;
}
