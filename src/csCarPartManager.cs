using UnityEngine;

/// <summary>
/// No per-frame logic is shown here; mCarPart and moveSpeed are only set up in the Inspector.
/// </summary>
public class csCarPartManager : MonoBehaviour {

	public GameObject mCarPart;
	public float moveSpeed = 0.45f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
