/*
 * Handles offerwall rewards and keeps their records as csPlayerSecure strings.
 * RewardReceivedDispatcher credits gems either to the live character, when a PlayGameController
 * object exists, or to the stored "CharacterGem" value. It then counts the reward toward today's
 * mission and sets a "Y" flag for the provider, which GetOfferWallCountReport tallies.
 * DoneOfferWallToday writes an "N" marker keyed by the stored current-day string, and
 * IsEnableGetRewardOfferwall reads it back.
 */
using UnityEngine;
using System;

public class csSolrofenOfferwallManager : MonoBehaviour {
	
#region Singleton
	//========================
	public static csSolrofenOfferwallManager _instance;
	/// <summary>
	/// Keeps the manager across scene loads; _instance itself is only assigned in GetInstance.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad( gameObject);
	}
	//-------------------------------
	// GetInstance () {	}
	public static csSolrofenOfferwallManager GetInstance() {
		if( _instance == null) {
			var _object = new GameObject( "SolrofenOfferwallManager");
			_object.AddComponent<csSolrofenOfferwallManager>();
			_instance = _object.GetComponent<csSolrofenOfferwallManager>();

			// CustomInit runs once, only on the instance created here.
			_instance.CustomInit();
		}
		
		return _instance;
	}
#endregion
#region CustomMethod
	//-------------------------
	void CustomInit () {

	}
	//-------------------------
	// ShowOfferwallTNK()
	public void ShowOfferwallTNK () {

	}
	//-------------------------
	// ShowOfferwallAdPopcon()
	public void ShowOfferwallAdPopcon () {

	}
	//-------------------------
	// ShowOfferwallTapjoy()
	public void ShowOfferwallTapjoy () {

	}
	//-------------------------
	// ShowOfferwallNas()
	public void ShowOfferwallNas () {

	}
	//-------------------------------
	public enum RewardOfferwallType {
		RewardOfferwallType_Default,
		RewardOfferwallType_TNK,
		RewardOfferwallType_Popcon,
		RewardOfferwallType_Tapjoy,
		RewardOfferwallType_Nas
	}

	/// <summary>
	/// _reward is a base-10 number string; int.Parse throws on text that is not an int, so an
	/// amount beyond int range fails here even though it is later held as a BigInteger. A zero
	/// reward returns before any gem, mission or flag change.
	/// </summary>
	public void RewardReceivedDispatcher (RewardOfferwallType _type, string _reward) {
		//포인트 받으면 팝업클래스의 포인트 채우기
		if( int.Parse( _reward) == 0) {
			return;
		}
		
		// Whether an object with this name exists picks the live-game path over the stored-value
		// path.
		GameObject mPlayGameController = GameObject.Find ("PlayGameController");
		
		if( mPlayGameController != null) {
			string textToast = LO.String ( "LO_KEY_56");
			csPlayGameController.GetPlayGameController().mPopupController.ShowToastMessage( textToast, 2f);
			csCharacterController.instance.SetPoint (2, new BigInteger(_reward, 10));
		} else {
			string getMoney = csPlayerSecure.GetInstance().GetString("CharacterGem");
			// An empty stored value counts as 0, so a reward of "50" saves "50" when nothing is
			// stored and "170" when "120" is stored.
			BigInteger currentMoney =new BigInteger((getMoney==string.Empty)?"0":getMoney, 10);
			currentMoney = currentMoney + new BigInteger( _reward, 10);
			csPlayerSecure.GetInstance().SetString("CharacterGem", currentMoney.ToString());
		}
		//구한 포인트, 오늘의 임무에게 알려주기
		if( csMissionController.instance != null) {
			csMissionController.instance.SetMissionCount();
		} else {
			// The key uses the current culture's short date format, so the same day can give
			// different keys under different cultures.
			var currentDay = System.DateTime.Now;
			var localizedDay = currentDay.ToShortDateString();
			
			var myDayCountString = csPlayerSecure.GetInstance().GetString( "MissionCount_" + localizedDay);
			if( myDayCountString == string.Empty) {
				myDayCountString = "0";
			}
			var dayCountInt = int.Parse( myDayCountString);
			// The reward counts for today's mission, as SetMissionCount does in the other branch.
			csPlayerSecure.GetInstance().SetString( "MissionCount_" + localizedDay, "" + (dayCountInt + 1));
		}

		// RewardOfferwallType_Default matches no branch and sets no flag.
		if( _type == RewardOfferwallType.RewardOfferwallType_TNK) {
			csPlayerSecure.GetInstance().SetString( "Offerwall_reported_TNK", "Y");
		} else if( _type == RewardOfferwallType.RewardOfferwallType_Popcon) {
			Debug.Log ("POPCon으로 -> " + _reward + " 받음");

			csPlayerSecure.GetInstance().SetString( "Offerwall_reported_POPCON", "Y");
		} else  if( _type == RewardOfferwallType.RewardOfferwallType_Tapjoy) {
			Debug.Log ("탭조이로 -> " + _reward + " 받음");

			csPlayerSecure.GetInstance().SetString( "Offerwall_reported_TAPJOY", "Y");
		} else if( _type == RewardOfferwallType.RewardOfferwallType_Nas) {
			Debug.Log ("나스로 -> " + _reward + " 받음");

			csPlayerSecure.GetInstance().SetString( "Offerwall_reported_NAS", "Y");
		}
		
		// With no play controller or no current popup object the method just returns.
		GameObject coinObject = (mPlayGameController == null) ? null : csPlayGameController.GetPlayGameController().mPopupController.mCurrentShowedObject;
		if( coinObject == null) {
			return;
		}
	}
#endregion
	/// <summary>
	/// Returns 0 to 4, one for each provider whose flag is exactly "Y".
	/// </summary>
	public int GetOfferWallCountReport() {
		int offersCount = 0;
		
		string reportTnk = csPlayerSecure.GetInstance().GetString( "Offerwall_reported_TNK");
		string reportPopcon = csPlayerSecure.GetInstance().GetString( "Offerwall_reported_POPCON");
		string reportTapjoy = csPlayerSecure.GetInstance().GetString( "Offerwall_reported_TAPJOY");
		string reportNas = csPlayerSecure.GetInstance().GetString( "Offerwall_reported_NAS");
		
		if( reportTnk == "Y") {
			offersCount++;
		}
		if( reportPopcon == "Y") {
			offersCount++;
		}
		if( reportTapjoy == "Y") {
			offersCount++;
		}
		if( reportNas == "Y") {
			offersCount++;
		}
		
		return offersCount;
	}
	/// <summary>
	/// Only an exact "N" under the day's key blocks a reward; any other value, including an empty
	/// one, allows it.
	/// </summary>
	public bool IsEnableGetRewardOfferwall () {
		//TNK, Popcon, Tapjoy, Nas 종류들 보상 또 받아도 되는지 물어본다.
		//하루에 한번 이상은 안받는 것으로 하자.
		string offerwallDay = csPlayerSecure.GetInstance().GetString( "CURRENT_DAY_STRING");
		// The day comes from the stored "CURRENT_DAY_STRING", not from the clock as the
		// mission-count key does.
		string getOfferwallKey = "GetReceivedOfferWall" + offerwallDay;
		string getOfferwallKeyValue = csPlayerSecure.GetInstance().GetString( getOfferwallKey);
		if( getOfferwallKeyValue == "N") {
			return false;
		}
		return true;
	}
	public void DoneOfferWallToday () {
		//현재 날짜 밝히고, 오늘은 오퍼월 정산 받았다고 기록
		string offerwallDay = csPlayerSecure.GetInstance().GetString( "CURRENT_DAY_STRING");
		string getOfferwallKey = "GetReceivedOfferWall" + offerwallDay;
		// After this call IsEnableGetRewardOfferwall returns false until the stored day string
		// changes.
		csPlayerSecure.GetInstance().SetString( getOfferwallKey, "N");
	}
}
