/*
 * Fetches two ranking lists over HTTP and rebuilds two scroll views of rank items from them.
 * RefreshRank calls Request_Rank, which sends the player's id, nickname and two counters from
 * csCharacterController as query parameters, and returns the body or an empty string on failure.
 * For a non-empty body, the old items are destroyed and ParseToJson creates one prefab copy per
 * entry, marking the entry whose rank equals the player's rank. The player id is generated once
 * and then reused from csPlayerSecure.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


 
public class RankEntry
{
    public string UID { get; set; } 
    public string NICK { get; set; }
    public string RANK { get; set; }
    public string DATA { get; set; } 
    

}



public class csRankController : MonoBehaviour
{
    public static csRankController instance;

    public GameObject mScrollContents1;
    public GameObject mScrollContents2;
    public List<GameObject> mRankItemList1 = new List<GameObject>();
    public List<GameObject> mRankItemList2 = new List<GameObject>();

    public GameObject mScrollView1;
    public GameObject mScrollView2;
    public GameObject mPrfreItem;
    public Text mNickNameText;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        string nickName = csPlayerSecure.GetInstance().GetString("USER_NICK_NAME");

        // The label keeps its default text when no nickname is saved.
        if (!nickName.Equals(string.Empty))
        {
            mNickNameText.text = "Nick Name : " + nickName;
        }
    }

    void Update()
    {

    }

    public void RefreshRank()
    {
        string response = Request_Rank();

        if (response != string.Empty)
        {
            ScrollViewContentsRemove();
            ParseToJson(response);
        }

        // The second list view is hidden after every refresh, even when the request failed.
        mScrollView2.SetActive(false);
    }

    public void ScrollViewContentsRemove()
    {
        for (int i = 0; i < mRankItemList1.Count; i++)
        { 
            GameObject destroyRankItem = mRankItemList1[i];

            Destroy(destroyRankItem.gameObject);
        }


        for (int i = 0; i < mRankItemList2.Count; i++)
        {
            GameObject destroyRankItem = mRankItemList2[i];

            Destroy(destroyRankItem.gameObject);
        }

        // Destroy only takes effect at the end of the frame; the lists are then replaced with
        // empty ones so that ParseToJson appends to a fresh set.
        mRankItemList1 = new List<GameObject>();
        mRankItemList2 = new List<GameObject>();


    }

    void ParseToJson(string _json)
    {
        JSONObject root = new JSONObject(_json);

        if (root == null)
            return;
        
        

        // The two rank arrays are turned back into JSON text and parsed again as lists of string
        // dictionaries; the player's ranks have their quotes stripped so they can be compared with
        // the RANK strings, so "12" becomes 12.
        string rankDataString1 = root.GetField("rankData1").ToString();
        string rankDataString2 = root.GetField("rankData2").ToString();
        string userRank1 = root.GetField("userRank1").ToString().Replace("\"", string.Empty);
        string userRank2 = root.GetField("userRank2").ToString().Replace("\"", string.Empty);
        Debug.Log(userRank1);
        Debug.Log(userRank2);

        // Each entry must carry NICK and RANK, plus DATA_1 in the first list or DATA_2 in the
        // second; a missing key makes the dictionary lookup throw KeyNotFoundException.
        List<Dictionary<string, string>> rankList1 = FastJson.Deserialize<List<Dictionary<string, string>>>(rankDataString1);
        List<Dictionary<string, string>> rankList2 = FastJson.Deserialize<List<Dictionary<string, string>>>(rankDataString2);

        for (int i = 0; i < rankList1.Count; i++)
        {
            var rankItem = Instantiate(mPrfreItem, mScrollContents1.transform);

            rankItem.gameObject.GetComponent<csRankItem>().mTextNick.text = DecodeEncodedNonAsciiCharacters(rankList1[i]["NICK"]);
            rankItem.gameObject.GetComponent<csRankItem>().mTextPoint.text = csStringNumberConverter.ConvertStringToAlphabet(new BigInteger(rankList1[i]["DATA_1"], 10), 2);
            rankItem.gameObject.GetComponent<csRankItem>().mTextRank.text = rankList1[i]["RANK"];

            if (userRank1 == rankList1[i]["RANK"])
            {
                rankItem.gameObject.GetComponent<csRankItem>().misMyRank = true;
            }

            rankItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            rankItem.SetActive(true);

            mRankItemList1.Add(rankItem);
        }

        for (int i = 0; i < rankList2.Count; i++)
        {
            var rankItem = Instantiate(mPrfreItem, mScrollContents2.transform);

            rankItem.gameObject.GetComponent<csRankItem>().mTextNick.text = DecodeEncodedNonAsciiCharacters(rankList2[i]["NICK"]);
            rankItem.gameObject.GetComponent<csRankItem>().mTextPoint.text = csStringNumberConverter.ConvertStringToAlphabet(new BigInteger(rankList2[i]["DATA_2"], 10), 2);
            rankItem.gameObject.GetComponent<csRankItem>().mTextRank.text = rankList2[i]["RANK"];

            Debug.Log(rankList2[i]["RANK"]);
            if (userRank2 == rankList2[i]["RANK"])
            {
                rankItem.gameObject.GetComponent<csRankItem>().misMyRank = true;
            }

            rankItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            rankItem.SetActive(true);

            mRankItemList2.Add(rankItem);
        }

        // Each row is given 90 units of height, so 25 entries make the content 2250 tall; a width
        // of 0 keeps the width set by the anchors.
        mScrollContents1.GetComponent<RectTransform>().sizeDelta = new Vector2(0, mRankItemList1.Count * 90);
        mScrollContents2.GetComponent<RectTransform>().sizeDelta = new Vector2(0, mRankItemList2.Count * 90);
    }



    /// <summary>
    /// Replaces each backslash, u and four letters or digits with the character for that hex value,
    /// so the sequence for 0041 becomes A; a group containing letters beyond f makes int.Parse
    /// throw.
    /// </summary>
    public static string DecodeEncodedNonAsciiCharacters(string value)
    {
        return Regex.Replace(
            value,
            @"\\u(?<Value>[a-zA-Z0-9]{4})",
            m =>
            {
                return ((char)int.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber)).ToString();
            });
    }

    /// <summary>
    /// Returns the saved USER_ID, or generates and saves one on first use so that later requests
    /// send the same id.
    /// </summary>
    string getUniqId()
    {
        string uid = csPlayerSecure.GetInstance().GetString("USER_ID");

        if (uid.Equals(string.Empty))
        {
            // 신규로 만들어냄.
            string newUid = csStringUtill.GetUniqueKey();

            csPlayerSecure.GetInstance().SetString("USER_ID", newUid);

            return newUid;
        }

        return uid;
    }

    string Request_Rank()
    {
        string response = null;
        // (1) http 프로토콜을 씀.
        // get 방식.
        // 주소.

        string nikcName = csPlayerSecure.GetInstance().GetString("USER_NICK_NAME");
        // uud generate..
        string uidd = getUniqId();
        string data1 = csCharacterController.instance.mCharBasicAttactCount.ToString();
        string data2 = csCharacterController.instance.mCharCarFinishCount.ToString();

        // Only the nickname is percent-escaped with Uri.EscapeDataString; the id and both counters
        // are added as they are.
        string url = "http://ranking.example/CarCrasher/rank/getList?uniqId=" + uidd + "&data1=" + data1 + "&data2=" + data2 + "&nickName=" + Uri.EscapeDataString(nikcName);
        Debug.Log("url : " + url);
        try
        {
            // The request is synchronous, so GetResponse blocks the calling frame until the server
            // answers or the request fails.
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);

            HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();

            Stream stream = httpResponse.GetResponseStream();

            StreamReader read = new StreamReader(stream);

            // 여기에 본문 넣고
            response = read.ReadToEnd();

            // 항상 스트림은 닫아야 함.
            stream.Close();

            // 리스폰스 객체도 닫아야 함.
            httpResponse.Close();


            // 보기 편하라고 남긴 로그. 실제로는 뺄 필요가 있지만, 데이터 양이 미미하여 남김.
            // 로그 속도는 안드 > 애플 순으로 느림.
        }
        catch(Exception e)
        {
            // Any exception, including a non-success HTTP status raised by GetResponse, shows a
            // toast, closes the rank popup and returns empty, so RefreshRank keeps the current
            // items.
            Debug.Log(e.Message);
            
            csPopupController.instance.ShowToastMessage("Please try again", 2.0f);

            csPopupController.instance.CloseRankPopup();

            return string.Empty;
        }

        Debug.Log(response);

        return response;
    }
}
