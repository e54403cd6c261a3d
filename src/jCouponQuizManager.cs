/*
 * Redeems a coupon code through a chain of server requests and reports the outcome to a
 * csIntroTableController on the same GameObject. A user id, registered when none is saved, is kept
 * in PlayerPrefs under coupon_user_id. couponEnter normalizes the code into currentAnswer, then
 * posts it to the Cert, Check and Confirm endpoints in turn, each callback starting the next
 * request. Apart from too-short input, only Confirm reports an outcome; a network error or another
 * code at an earlier step ends the chain silently.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class jCouponQuizManager : MonoBehaviour
{
	/// <summary>
	/// Endpoints in order of use: Reg only when no user id is saved, then Cert, Check and Confirm
	/// for each coupon.
	/// </summary>
	public static string ServerURL_Cert = "https://coupon-server.example/couponService/couponUs/excuteChkCoupon.ctv";
	public static string ServerURL_Check = "https://coupon-server.example/couponService/couponUs/excuteUseCoupon.ctv";
	public static string ServerURL_Confirm = "https://coupon-server.example/couponService/couponUs/excuteUseCouponConf.ctv";
	public static string ServerURL_Reg = "https://coupon-server.example/couponService/init/excuteGenerateUser.ctv";
	
    public delegate void CouponCallBack(string packet);
    
    public UnityEngine.UI.InputField input_Coupon;    
    
    /// <summary>
    /// Shared by all steps; each request reads it when started, so a new couponEnter mid-chain
    /// changes what later steps send.
    /// </summary>
    private string currentAnswer = string.Empty;   
    private string currentCode = string.Empty;   
    private string packageName = "com.solrofen.carcrushglobal";
    
    public delegate void onCouponSuccess(bool _result);

    public event onCouponSuccess OnCouponSuccess;

	public void couponEnter(string couponCode)
	{
        checkAnswerAndReward(couponCode);
	}
	
	/// <summary>
	/// With registerOnly false it continues into the Cert request, so currentAnswer must already be
	/// set.
	/// </summary>
	public IEnumerator regVerification(bool registerOnly)
	{
		WWWForm form = new WWWForm();
		form.AddField("packageNm", packageName);
		
		WWW www = new WWW(ServerURL_Reg, form);
		yield return www;
		Debug.Log("www.error : " + www.error);
		if(www.error != null)
			yield break;
		
		// The reply is unescaped before JSON parsing, as every reply is in RequestCoupon.
		string result = System.Text.RegularExpressions.Regex.Unescape(www.text);
		JSONObject json = new JSONObject(result);
        
		if(json == null)
        {
            Debug.LogError("Failed Result:"+result);
			yield break;
        }
		
		string code = json.GetField("code").str;
		// Any code other than Y saves nothing, so the next attempt registers again.
		if(code.Equals("Y"))
		{
			string userId = json.GetField("desc").str;
			
			Debug.Log(userId);
			
			if(registerOnly)
			{
				PlayerPrefs.SetString("coupon_user_id", userId);
			}
			else
			{
				PlayerPrefs.SetString("coupon_user_id", userId);
				StartCoroutine(RequestCoupon(ServerURL_Cert, currentAnswer, CertCallback));
			}
		}
	}

    private void checkAnswerAndReward(string answer)
    {
        string coupon = answer.Replace("-", string.Empty);
        // 쿠폰번호 최소 10 자리
        if (coupon.Length < 10)
        {
            // Under 10 characters after removing dashes reports failure at once with no server
            // call; this needs a csIntroTableController on this GameObject.
            this.gameObject.GetComponent<csIntroTableController>().OnCouponSuccess(false);
            return;
        }

        string result = string.Empty;
        if (coupon.Length > 8)
        {
            // Example: 1234567890AB, 12 characters, becomes 1234-5678-90AB, two groups of four and
            // then the rest.
            result = coupon.Substring(0, 4) + "-" + coupon.Substring(4, 4) + "-" + coupon.Substring(8, coupon.Length - 8);
        }
        else if (coupon.Length > 4)
        {
            result = coupon.Substring(0, 4) + "-" + coupon.Substring(4, coupon.Length - 4);
        }
        else
        {
            result = coupon;
        }

        currentAnswer  = result;
        Debug.Log("사코 : " + currentAnswer);
        // Without a saved id, regVerification(false) registers first and then starts the same Cert
        // request.
        if (PlayerPrefs.GetString("coupon_user_id", string.Empty).Length != 0)
        {
            StartCoroutine(RequestCoupon(ServerURL_Cert, currentAnswer, this.CertCallback));
        }
        else
        {
            StartCoroutine(this.regVerification(false));
        }
    }

    public void CouponIDCreate()
    {
        if (PlayerPrefs.GetString("coupon_user_id", string.Empty).Length == 0)
        {
			StartCoroutine(regVerification(true));
        }
    }

    /// <summary>
    /// Posts userId, packageNm and couponNum; isUsed adds certFlag=Y, which only the Check step
    /// sets. If no id is saved, an empty userId is posted.
    /// </summary>
    public IEnumerator RequestCoupon(string url, string answer, CouponCallBack callback, bool isUsed = false)
	{
		WWWForm form = new WWWForm();
		string userId = PlayerPrefs.GetString("coupon_user_id", string.Empty);
		
		form.AddField("userId", userId);
		form.AddField("packageNm", packageName);
		form.AddField("couponNum", answer);
		
		if(isUsed)
		{
			form.AddField("certFlag", "Y");
		}
		
		WWW www = new WWW(url, form);
		
		yield return www;
		Debug.Log("www.error : " + www.error);
		// On a network error the callback is never called, which ends the chain.
		if(www.error != null)
			yield break;
		
		string result = System.Text.RegularExpressions.Regex.Unescape(www.text);
		
		callback(result);
	}

	void CertCallback(string packet)
	{
        JSONObject jsonResult = new JSONObject(packet);
        
        if(jsonResult == null)
        {
            Debug.LogError("Failed Result:"+packet);
            return;
        }

		string desc = jsonResult.GetField("desc").str;
		string code = jsonResult.GetField("code").str;
		
		
		// NUC and CTBU both go on to Check; any other code ends the chain unreported.
		if (code.Equals("NUC")) // 성공
		{
            StartCoroutine(RequestCoupon(ServerURL_Check, currentAnswer, CheckCallback, true));
        }
		else if(code.Equals("CTBU")) // 사용된 쿠폰
        {
			StartCoroutine(RequestCoupon(ServerURL_Check, currentAnswer, CheckCallback, true));
        }
 	}

	void CheckCallback(string packet)
	{
        JSONObject jsonResult = new JSONObject(packet);
        
        if(jsonResult == null)
        {
            Debug.LogError("Failed Result:"+packet);
            return;
        }
		string desc = jsonResult.GetField("desc").str;
		string code = jsonResult.GetField("code").str;
		// Only Y continues to Confirm; other codes stop unreported.
		if(code.Equals("Y")) // 성공
		{
            StartCoroutine(RequestCoupon(ServerURL_Confirm, currentAnswer, ConfirmCallback));
            // 컨팜콜백
		}
	}

	void ConfirmCallback(string packet)
	{
        JSONObject jsonResult = new JSONObject(packet);
        
        if(jsonResult == null)
        {
            Debug.LogError("Failed Result:"+packet);
            return;
        }

		string code = jsonResult.GetField("code").str;
		// Reports true on Y and false on any other code.
		if(code.Equals("Y")) // 성공
		{
            Debug.Log("쿠본 지급 보상");
            this.gameObject.GetComponent<csIntroTableController>().OnCouponSuccess(true);
        }
        else
        {
            this.gameObject.GetComponent<csIntroTableController>().OnCouponSuccess(false);
        }
	}
	
	// Use this for initialization
	void Start ()
	{
        // userKey 쿠폰에 쓰기 위한 userID 생성.
        CouponIDCreate();
	}
    
}
