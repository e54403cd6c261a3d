/*
 * Sends a store purchase receipt to the server at mUrlPath for checking, then reads the reply.
 * Each Verify method builds a POST form carrying the key from GetUniqueKey and starts a coroutine
 * that waits for the WWW request to finish. Both coroutines read msgcode from the first entry of
 * the reply's "Item" list. On the Android path, a code of 10000 consumes the purchased item.
 */
using UnityEngine;
using System.Collections;

public class csBecomeInappVerifyDelegater : MonoBehaviour
{
	public string mClientBid = "com.example.carcrushglobal"; 
	public string mUrlPath = "https://billing.example/PurchaseVerification";
	
	void  Start()
	{
		
	}
	
	void  Update()
	{
		
	}
	
	//검증
	public void  VerifyBecomeAndroid(string _verifyResult, string _itemKey)
	{
		WWWForm form = new WWWForm();
		form.AddField("os", 1 );
		form.AddField("user_id", GetUniqueKey());
		form.AddField("udid", "NULL_ADID_ANDROID_USER");
		form.AddField("serverType", 2);
		// The Android form sends the receipt under "json" with no bid, while the iOS form sends it
		// under "receipt" along with mClientBid.
		form.AddField("json", _verifyResult);

		StartCoroutine(ResultVerifyAndroid(new WWW(mUrlPath, form), _itemKey));
		
	}
	
	public void  VerifyBecomeIOS(string _verifyResult, string _itemKey)
	{
		WWWForm form = new WWWForm();
		form.AddField("os", 2 );
		form.AddField("user_id", GetUniqueKey());
		form.AddField("udid", "NULL_ADID_IOS_USER");
		form.AddField("serverType", 2);		
		form.AddField("bid", mClientBid);		
		form.AddField("receipt", _verifyResult);

		StartCoroutine(ResultVerifyIOS(new WWW(mUrlPath, form), _itemKey));
	}
	
	IEnumerator ResultVerifyAndroid(WWW _www, string _itemKey) 
	{
		yield return _www;
		
		string resultString = _www.text;

		Debug.Log("resultAND:" + resultString);
		
		JSONObject mainJson = new JSONObject(resultString, -2, false, false);
		// Only the first element of the Item list is read.
		JSONObject itemObject = mainJson.GetField("Item").list[0]; //LIST
				
		System.Collections.Generic.Dictionary<string,string> result = itemObject.ToDictionary();
		
		// Quote marks are stripped so int.Parse can read the code; for example, "10000" wrapped in
		// quotes becomes 10000.
		string msgcode = result["msgcode"].Replace("\"",string.Empty);
		
		if( int.Parse(msgcode) == 10000)
		{
			Debug.Log("_itemKey: " + _itemKey);
			// The item is consumed only after the server returns 10000, so a purchase that fails
			// the check stays unconsumed.
			AndroidInAppPurchaseManager.Client.Consume(_itemKey);
			
		}
	}
	
	IEnumerator ResultVerifyIOS(WWW _www, string _itemKey) 
	{
		yield return _www;
		
		string resultString = _www.text;
		
		Debug.Log("resultIOS:" + resultString);
		
		JSONObject mainJson = new JSONObject(resultString, -2, false, false);
		JSONObject itemObject = mainJson.GetField("Item").list[0]; //LIST
				
		System.Collections.Generic.Dictionary<string,string> result = itemObject.ToDictionary();
		
		string msgcode = result["msgcode"].Replace("\"",string.Empty);
		
		if( int.Parse(msgcode) == 10000)
		{
		}
	}
	
	public string GetUniqueKey()
	{
		string uniqueKey = csStringUtill.GetUniqueKeyCloud();
		
		// The local key is used only when the cloud key comes back empty.
		if( uniqueKey == string.Empty )
		{
			uniqueKey = csStringUtill.GetUniqueKey();
		}

		return uniqueKey;
	}
}
