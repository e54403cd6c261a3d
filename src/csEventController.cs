/*
 * On start, shows the first event popup unless a value is stored under Event01StartEventIs.
 * Event01StarEventDone stores "true" there and calls SetPoint(2, 30).
 */
using UnityEngine;

public class csEventController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Event01StartEvent();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Event01StartEvent()
	{
		string _mmEventGivenValue = csPlayerSecure.GetInstance().GetString("Event01StartEventIs");
		
		// Any non-empty stored value counts as already given.
		bool _isEventGiven = 
			( ( _mmEventGivenValue == string.Empty ) ? false : true );

		if( _isEventGiven == false )
		{
			csPopupController.instance.ShowEvent01Popup();
		}
	}

	public void Event01StarEventDone()
	{
		csPlayerSecure.GetInstance().SetString("Event01StartEventIs", "true");
		csCharacterController.instance.SetPoint(2, 30);
	}
	
}
