// Stands in for NGUI's UITexture: a widget drawing mainTexture.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}
