/*
 * Runs a set of house-ad panels on a Unity UI canvas: full-screen front and mid ads, an alert
 * popup, a scrolling icon strip, a single in-game icon and an exit popup listing apps. Each public
 * static request method checks the plugin's ad-free and enable switches, then starts
 * RequestADInfo. RequestADInfo takes ad codes from BecomeAdPlugin data, posts them to the ad
 * server and parses the JSON reply into ADInfo records. It then runs UpdateUI, which swaps in
 * domain sprites, loads images through a file cache in the temporary cache folder and activates
 * the panel. All static members go through the one instance set in Awake, and Init sets the domain
 * and orientation that choose resource folders and panel array slots. Closing handlers restore
 * NGUI input and banners, and closing the front ad chains to a delayed alert ad and the caller's
 * delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BecomeSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Public GameObject, Image, Text and Transform fields are inspector references to the canvas
/// hierarchy; arrays indexed by orientation need a portrait slot 0 and a landscape slot 1.
/// </summary>
public class BC21ADLib : MonoBehaviour
{
    const string url = "http://adserver.example/ad/init/excuteGetADList.ctv";
    /// <summary>
    /// Page size for list building: UpdateIconADList adds at most this many entries per call, so a
    /// list of 30 apps fills in pages of 12, 12 and 6.
    /// </summary>
    const int addListCnt = 12;

    /// <summary>
    /// Static and set only by Init; until then both hold their first enum member, _21G and
    /// portrait.
    /// </summary>
    public static Domain domain;
    public static Orientation orientation;

    /// <summary>
    /// Assigned in Awake. Init checks it, but the other static members dereference it directly and
    /// throw a NullReferenceException if no instance has woken yet.
    /// </summary>
    static BC21ADLib instance { get; set; }

    /// <summary>
    /// Ends in a slash so a bare file name can be appended; GetTexture builds the same folder path
    /// on its own.
    /// </summary>
    string cachePath { get { return Application.temporaryCachePath + "/"; } }

    /// <summary>
    /// Resource prefix from the enum name, e.g. domain _7DAY gives "BC21ADLib/_7DAY/".
    /// </summary>
    string domainResPath { get { return "BC21ADLib/" + domain + "/"; } }

    /// <summary>
    /// Overwritten at the start of each RequestADInfo, so with overlapping requests (front plus
    /// end) AdType reports the one started last.
    /// </summary>
    ADType adType;

    [Serializable]
    class ADInfo
    {
        public int idx;
        public ADType type;
        public string code;
        public string pkgName;
        public string urlSchemes;
        public string imageURL;
        public string link;
        public string name;
        public string content;

        public string graphicImageURL;

        public ADInfo()
        {
        }

        public ADInfo(int idx, ADType type, string code, string pkgName, string urlSchemes, string imageURL, string link, string name = null, string content = null, string graphicImageURL = null)
        {
            this.idx = idx;
            this.type = type;
            this.code = code;
            this.pkgName = pkgName;
            this.urlSchemes = urlSchemes;
            this.imageURL = imageURL;
            this.link = link;
            this.name = name;
            if(content != null)
                this.content = content.Replace("\\r\\n", "\n");
            this.graphicImageURL = graphicImageURL;
        }
    }

    /// <summary>
    /// Shared by front and mid ads: a mid request clears and replaces it, and OpenURLFrtMd opens
    /// whichever was parsed last.
    /// </summary>
    ADInfo adInfoFrtMd;
    ADInfo adInfoAlert;
    /// <summary>
    /// Shared list for icon, ingame and end requests; each such fetch replaces the whole array, and
    /// the type of entry 0 tells the scroll handler which list to extend.
    /// </summary>
    ADInfo[] adInfo;

    Vector2 ingameADPos;

    /// <summary>
    /// True while a list page is being built, so scroll callbacks don't start a second page on top
    /// of it.
    /// </summary>
    bool isLodingList;

    public static ADType AdType { get { return instance.adType; } }

    /// <summary>
    /// Set by _ReqADAlert; once true, ReqADFront returns early for the rest of this instance's
    /// life.
    /// </summary>
    bool isClosedADFront;

    Del ADFrontDel;

    string language;

    public static bool IsClosedADFront { get { return instance.isClosedADFront; } }

    public static bool IsActiveADMid { get { return instance.mid.activeSelf; } }

    [ObsoleteAttribute("Use 'BecomeAdPlugin.Instance.getAdFree()' instead")]
    public static bool IsADFree { get { return bool.Parse(PlayerPrefs.GetString("ADFree", "false")); } }

    public CanvasScaler cs;
    public static CanvasScaler Cs { get { return instance.cs; } set { instance.cs = value; } }

    public GameObject front;
    public GameObject mid;
    public GameObject alert;
    public GameObject alert1sec;
    public GameObject[] icon;
    public GameObject[] end;
    public GameObject[] end1sec;

    public Image[] midImage;
    public Image[] alertImage;
    public Image[] iconImage;

    public Image[] endPortImage;
    public Image[] endLandImage;

    public Text[] textAlert;
    public Text[] textAlert1sec;

    public RawImage[] endGraphicImage;

    public GameObject iconADPrefab;
    public GameObject end1secADPrefab;

    public Transform iconParent;
    public Transform[] endParent;
    public Transform[] endParent1sec;

    #region StartEvent
    void Awake()
    {
        instance = this;
        // Keeps the parent (the canvas holding all panels) across scene loads, so the object must
        // not sit at the hierarchy root.
        DontDestroyOnLoad(transform.parent);

        // Enum name such as "Korean" or "English", used as a resource subfolder by SetDomainUI and
        // the list builder.
        language = Application.systemLanguage.ToString();
    }

    /// <summary>
    /// Returns silently with no instance. The screen resolution becomes the CanvasScaler reference
    /// resolution; the two flags fill useBanner, which decides whether closing handlers bring
    /// banners back.
    /// </summary>
    public static void Init(Domain domain, Orientation orientation, Vector2 screenResolution, bool useBannerMain = true, bool useBannerIngame = true)
    {
        if (!instance)
            return;

        BC21ADLib.domain = domain;
        BC21ADLib.orientation = orientation;

        instance.cs.referenceResolution = screenResolution;

        instance.useBanner[0] = useBannerMain;
        instance.useBanner[1] = useBannerIngame;
    }
    #endregion

    #region RequestAD
    /// <summary>
    /// The front ad is skipped after its close has run, because that close sets isClosedADFront
    /// through ReqADAlert.
    /// </summary>
    public static void ReqADFront(Del closeDelegate, bool reqADEnd = true)
    {
        if (BecomeAdPlugin.Instance.getAdFree())
        {
            return;
        }

        if (!BecomeAdPlugin.Instance.isUseBecomeAd())
        {
            return;
        }

        if (IsClosedADFront)
        {
            return;
        }

        instance.StartCoroutine(instance.RequestADInfo(ADType.front));

        instance.ADFrontDel = closeDelegate;

        if (reqADEnd)
        {
            // Optionally prefetches the app list so the exit popup has data before ReqADEnd is
            // called.
            instance.StartCoroutine(instance.RequestADInfo(ADType.end));
        }
    }

    /// <summary>
    /// Read only by UpdateUI's mid case, which plays the matching start animation once and then
    /// resets this to none.
    /// </summary>
    AniType aniType = AniType.none;

    public static void ReqADMid(AniType type = AniType.none)
    {
        if (BecomeAdPlugin.Instance.getAdFree())
        {
            return;
        }

        if (!BecomeAdPlugin.Instance.isUseBecomeAd())
        {
            return;
        }

        instance.StartCoroutine(instance.RequestADInfo(ADType.mid));

        instance.aniType = type;
    }

    public static void ReqADIcon(bool serverRequest = true)
    {
        if (domain == Domain._1SEC)
        {
            return;
        }

        if (BecomeAdPlugin.Instance.getAdFree())
        {
            return;
        }

        if (!BecomeAdPlugin.Instance.isUseBecomeAd())
        {
            return;
        }

        // 지금은 서버에 보내지 않고 앱리스트 요청으로 쓰인다.
        if (instance.adInfo == null)
        {
            instance.StartCoroutine(instance.RequestADInfo(ADType.icon));
        }

        // Shows the strip at once with any list already loaded; if the fetch is still pending,
        // UpdateIconADList finds adInfo null and stops, and UpdateUI's icon case builds the
        // entries once the data arrives.
        instance.SetDomainUI(ADType.icon);

        instance.InitADList(instance.iconParent);
        instance.icon[0].SetActive(true);
        // Raises the strip by 50 dp converted to pixels when the BannerAdmobAPI setting is on,
        // otherwise sets it to 0.
        instance.iconImage[0].rectTransform.anchoredPosition = new Vector2(instance.iconImage[0].rectTransform.anchoredPosition.x, BecomeSettings.Instance.BannerAdmobAPI || BecomeSettings.Instance.BannerAdmobAPI ? BecomeAdPlugin.Instance.dpToPixel(50) : 0);
    }

    public static void ReqADIngameIcon(Vector2 pos)
    {
        if (BecomeAdPlugin.Instance.getAdFree())
        {
            return;
        }

        if (!BecomeAdPlugin.Instance.isUseBecomeAd())
        {
            return;
        }

        instance.StartCoroutine(instance.RequestADInfo(ADType.ingame));

        instance.ingameADPos = pos;
    }

    public static void ReqADEnd()
    {
        // 광고 프리 여부
        if (BecomeAdPlugin.Instance.getAdFree())
        {
            // With ad-free active, the exit request quits the application straight away instead of
            // showing the popup.
            instance.Quit();
            return;
        }

        if (!BecomeAdPlugin.Instance.isUseBecomeAd())
        {
            return;
        }

        // Acts as a toggle: a second call while either exit panel for the current orientation is
        // showing closes it.
        if (instance.end[(int)orientation].activeSelf || instance.end1sec[(int)orientation].activeSelf)
        {
            instance.CloseADEnd();
            return;
        }

        // A list already loaded by any of the icon, ingame or end requests is reused without
        // asking the server again.
        if (instance.adInfo == null)
        {
            instance.StartCoroutine(instance.RequestADInfo(ADType.end));
        }

        instance.SetDomainUI(ADType.end);

        if (domain != Domain._1SEC)
        {
            instance.InitADList(instance.endParent[(int)orientation]);
        }
        else
        {
            instance.InitADList(instance.endParent1sec[(int)orientation]);
        }

        if (domain != Domain._1SEC)
        {
            instance.end[(int)orientation].SetActive(true);
        }
        else
        {
            instance.end1sec[(int)orientation].SetActive(true);
        }

        // Turns off mouse and touch on NGUI cameras so clicks don't reach the game behind the
        // popup; CloseADEnd turns them back on.
        instance.NGUIUICameraInput(false);

        BecomeAdPlugin.Instance.hideBanner();
    }
    #endregion

    public static void HideADIcon()
    {

        // Hides both the main icon strip (slot 0) and the in-game icon (slot 1).
        instance.icon[0].SetActive(false);
        instance.icon[1].SetActive(false);
    }
    [ObsoleteAttribute("Use 'BecomeAdPlugin.Instance.setAdFree()' instead")]
    public static void SetADFree()
    {
        PlayerPrefs.SetString("ADFree", true.ToString());

        HideADIcon();

        BecomeAdPlugin.Instance.hideBanner();

    }

    #region Request
    IEnumerator RequestADInfo(ADType type)
    {
        // Nothing is fetched or shown until the plugin reports a successful init; adType stays
        // unchanged in that case.
        if (!BecomeAdPlugin.Instance.isInitSuccess)
        {
            yield break;
        }
        adType = type;

        // The UI update waits for the fetch; if the fetch fails, the stored ad info for that type
        // stays null and UpdateUI stops early.
        yield return StartCoroutine(GetADInfo(type));

        StartCoroutine(UpdateUI(type));

    }

    IEnumerator CachingImg(string url, RawImage ri)
    {
        yield return null;

        string[] urlParts = url.Split(new char[] { '/' });

        {
            // The cache key is the last URL path segment, e.g. ".../img/a1.png" is stored as
            // "a1.png", so images are found by file name alone.
            string fileName = urlParts[urlParts.Length - 1];

            if (File.Exists(cachePath + fileName))
            {
                // A cache hit loads from disk with no network call and no status check.
                ri.texture = GetTexture(fileName);
            }
            else
            {
                WWW www = new WWW(url);

                yield return www;

                // The check on the STATUS header means a response with a status other than 200 is
                // neither shown nor cached; one without a STATUS header is.
                if (www.responseHeaders.ContainsKey("STATUS") && !www.responseHeaders["STATUS"].Contains("200"))
                    print("STATUS=" + www.responseHeaders["STATUS"]);

                if (www.error == null && www.texture != null
                    && www.responseHeaders.Count > 0
                    && (!www.responseHeaders.ContainsKey("STATUS") || www.responseHeaders["STATUS"].Contains("200")))
                {
                    ri.texture = www.texture;

                    // Only a successful download is written to the cache, so a failed one is
                    // retried on the next request.
                    SaveFile(www.texture, fileName);
                }

                www.Dispose();
            }
        }
    }

    /// <summary>
    /// Member order follows ADType's first three values, so casting front, mid or alert gives CPM,
    /// LiveCPM or AlertCPM.
    /// </summary>
    enum CPMType { CPM, LiveCPM, AlertCPM, AppsCPM }

    IEnumerator GetADInfo(ADType type)
    {
        JSONObject json = null;
        {
            string code = null;

            switch (type)
            {
                case ADType.front:
                    // Cleared first so a failed fetch leaves nothing to show, and UpdateUI stops
                    // instead of reshowing an old ad.
                    adInfoFrtMd = null;

                    json = new JSONObject(BecomeAdPlugin.Instance.getCPMData());
                    if (json == null || json.list == null)
                    {
                        // Without front data, the alert ad is queued, which also marks the front
                        // as closed, and the main banner is shown if enabled.
                        ReqADAlert();

                        if (useBanner[0])
                            BecomeAdPlugin.Instance.showBannerMain(true, false);
                        yield break;
                    }

                    code = GetADCode(type, json);

                    break;

                case ADType.mid:

                    adInfoFrtMd = null;

                    json = new JSONObject(BecomeAdPlugin.Instance.getLiveCPMData());

                    if (json == null || json.list == null)
                        yield break;

                    code = GetADCode(type, json);


                    break;

                case ADType.alert:

                    json = new JSONObject(BecomeAdPlugin.Instance.getAlertData());

                    if (json == null || json.list == null)
                        yield break;

                    code = GetADCode(type, json);

                    break;

                case ADType.ingame:
                    json = new JSONObject(BecomeAdPlugin.Instance.getAppsData());

                    if (json == null || json.list == null)
                        yield break;

                    // Random.Range with int bounds excludes the maximum, so one code is picked
                    // from index 0 to Count-1.
                    code = json[UnityEngine.Random.Range(0, json.Count)].str;

                    break;

                case ADType.icon:
                case ADType.end:
                    json = new JSONObject(BecomeAdPlugin.Instance.getAppsData());

                    if (json == null || json.list == null)
                        yield break;

                    // Icon and end requests send every app code at once as a comma list.
                    code = CreateCodeArray(json);

                    break;
            }
            {
                WWWForm form = new WWWForm();
                form.AddField("code", code);
                form.AddField("appCode", BecomeAdPlugin.Instance.getAppCode());
                form.AddField("lang", BecomeAdPlugin.Instance.GetLanguageCode());

                if(type == ADType.alert && domain == Domain._1SEC)
                {
                    form.AddField("type", "AlertGraphicCPM");
                }
                else {
                    // Worked mapping: front 0 gives "CPM", mid 1 "LiveCPM", alert 2 "AlertCPM",
                    // icon 3 "AppsCPM" by cast; ingame and end are 4 and 5, so the branch sends
                    // "AppsCPM".
                    form.AddField("type", type < ADType.ingame ? ((CPMType)type).ToString() : CPMType.AppsCPM.ToString());
                }

                WWW www = new WWW(url, form);

                yield return www;

                // On a network error only front and mid info has been cleared; alert info and the
                // app list keep their earlier values.
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                    yield break;
                }

                json = new JSONObject(www.text);
            }
        }

        {
            JSONObject ad;

            switch (type)
            {
                case ADType.front:
                case ADType.mid:
                    ad = json["data"][0];
                    // With a single image it is used for both orientations; otherwise the
                    // orientation value picks it, portrait 0 and landscape 1.
                    adInfoFrtMd = new ADInfo(0, type, ad["code"].str, ad["package"].str, ad["urlSchemes"].str, ad["img"][ad["img"].Count == 1 ? 0 : (int)orientation]["Path"].str, ad["url"].str);
                    
                    break;

                case ADType.alert:
                    ad = json["data"][0];

                    // Here "img" is read as a plain string path, unlike the image arrays used by
                    // the other types.
                    adInfoAlert = new ADInfo(0, type, ad["code"].str, ad["package"].str, ad["urlSchemes"].str, ad["img"].str, ad["url"].str, ad["name"].str, ad["content"].str);
                    break;

                case ADType.icon:
                case ADType.ingame:
                case ADType.end:

                    adInfo = new ADInfo[json["data"].Count];

                    for (int i = 0; i < json["data"].Count; i++)
                    {
                        JSONObject app = json["data"][i];

                        // img[0] is the small image for list entries and the in-game icon; img[1]
                        // becomes graphicImageURL, used by the exit popup banner and the _1SEC
                        // list rows.
                        adInfo[i] = new ADInfo(i, type, app["code"].str, app["package"].str, app["urlSchemes"].str, app["img"][0]["Path"].str, app["url"].str, app["name"].str, app["content"].str, app["img"][1]["Path"].str);
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Each code gets a trailing comma, e.g. codes A and B give "A,B,"; an empty list returns null.
    /// </summary>
    string CreateCodeArray(JSONObject json)
    {
        string str = null;
        foreach (var item in json.list)
        {
            if (str == null)
            {
                str = item.str + ",";
            }
            else
            {
                str += item.str + ",";
            }
        }
        print(str);
        return str;
    }

    /// <summary>
    /// Rotates through codes one per call by keeping a '_'-joined history in PlayerPrefs under the
    /// type name. It expects at least one code, because codes[0] is read before anything is
    /// removed.
    /// </summary>
    string GetADCode(ADType type, JSONObject json)
    {
        string history = PlayerPrefs.GetString(type.ToString(), string.Empty);
        string[] shownCodes = history.Split('_');

        List<string> codes = json.list.ConvertAll(obj => obj.str);
        string code = codes[0];

        foreach (var item in shownCodes)
        {
            codes.Remove(item);
        }

        // Worked trace with codes [A,B,C]: an empty history gives A and stores "_A", then B with
        // "_A_B", then C with "_A_B_C". Next call nothing is left, so it returns A and restarts
        // the history as "A".
        if (codes.Count <= 0)
        {
            history = code;
        }
        else
        {
            code = codes[0];
            history = history + "_" + code;
        }

        PlayerPrefs.SetString(type.ToString(), history);

        return code;
    }

    /// <summary>
    /// Each case waits for its image to load before activating the panel, so the ad never appears
    /// without its picture.
    /// </summary>
    IEnumerator UpdateUI(ADType type)
    {
        SetDomainUI(type);

        switch (type)
        {
            case ADType.front:

                if (adInfoFrtMd == null)
                    yield break;

                yield return StartCoroutine(CachingImg(adInfoFrtMd.imageURL, front.transform.GetChild(0).GetComponent<RawImage>()));

                front.SetActive(true);

                // Color is set to white only after the texture has been assigned.
                front.transform.GetChild(0).GetComponent<RawImage>().color = Color.white;

                BecomeAdPlugin.Instance.hideBanner();
                // The banner is hidden and NGUI input disabled while the overlay is up;
                // _CloseADFront and _CloseADMid restore input.
                NGUIUICameraInput(false);

                break;

            case ADType.mid:

                if (adInfoFrtMd == null)
                    yield break;

                yield return StartCoroutine(CachingImg(adInfoFrtMd.imageURL, mid.transform.GetChild(0).GetComponent<RawImage>()));

                mid.SetActive(true);

                if (aniType != AniType.none)
                {
                    // State name is built from the enum name, e.g. "midAnimationStart_scale".
                    mid.transform.GetChild(0).GetComponent<Animator>().Play("midAnimationStart_" + aniType);
                    aniType = AniType.none;
                }

                BecomeAdPlugin.Instance.hideBanner();
                NGUIUICameraInput(false);

                break;

            case ADType.alert:
                if (adInfoAlert == null)
                    yield break;

                if (domain != Domain._1SEC)
                {
                    yield return StartCoroutine(CachingImg(adInfoAlert.imageURL, alert.transform.GetChild(1).GetChild(0).GetComponent<RawImage>()));

                    alert.SetActive(true);
                    textAlert[0].text = adInfoAlert.name;
                    textAlert[1].text = adInfoAlert.content;
                }
                else {
                    yield return StartCoroutine(CachingImg(adInfoAlert.imageURL, alert1sec.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<RawImage>()));

                    alert1sec.SetActive(true);
                    textAlert1sec[0].text = adInfoAlert.name;
                    textAlert1sec[1].text = adInfoAlert.content;
                }
                NGUIUICameraInput(false);
                break;

            case ADType.icon:

                // After an icon fetch the exit popup is also prepared from the same list through
                // UpdateUIEnd.
                InitADList(iconParent);
                UpdateUIEnd();
                break;

            case ADType.ingame:

                if (adInfo == null)
                    yield break;

                yield return StartCoroutine(CachingImg(adInfo[0].imageURL, icon[1].transform.GetChild(0).GetComponent<RawImage>()));

                icon[1].SetActive(true);
                // Places the icon at the position given to ReqADIngameIcon, in the local space of
                // its parent.
                icon[1].transform.GetChild(0).localPosition = ingameADPos;

                break;

            case ADType.end:
                UpdateUIEnd();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Does nothing until a list exists. For domains other than _1SEC it also shows entry 0's
    /// graphic image as a banner that opens entry 0.
    /// </summary>
    void UpdateUIEnd()
    {
        if (adInfo == null)
            return;

        if (domain != Domain._1SEC)
        {
            StartCoroutine(CachingImg(adInfo[0].graphicImageURL, endGraphicImage[(int)orientation]));
            // Listeners are cleared first so repeated calls don't stack several handlers on one
            // button.
            endGraphicImage[(int)orientation].GetComponent<Button>().onClick.RemoveAllListeners();
            endGraphicImage[(int)orientation].GetComponent<Button>().onClick.AddListener(() => { OpenURL(0); });
            InitADList(endParent[(int)orientation]);
        }
        else
        {
            InitADList(endParent1sec[(int)orientation]);
        }
    }

    #region InitADList
    /// <summary>
    /// Loads sprites from Resources under the domain prefix, some from a language subfolder, e.g.
    /// _7DAY with Korean reads "BC21ADLib/_7DAY/Korean/btn_popup_ok".
    /// </summary>
    void SetDomainUI(ADType type)
    {
        switch (type)
        {
            case ADType.mid:
                midImage[0].sprite = Resources.Load<Sprite>(domainResPath + "btn_ad_popup_x");
                break;
            case ADType.alert:
                if (domain != Domain._1SEC)
                {
                    alertImage[0].sprite = Resources.Load<Sprite>(domainResPath + "alert_box");
                    alertImage[1].sprite = Resources.Load<Sprite>(domainResPath + language + "/btn_endpopup_cancel");
                    alertImage[2].sprite = Resources.Load<Sprite>(domainResPath + language + "/btn_popup_ok");
                    alertImage[3].sprite = Resources.Load<Sprite>(domainResPath + language + "/alert_box_text");
                }
                break;
            case ADType.icon:
                iconImage[0].sprite = Resources.Load<Sprite>(domainResPath + "main_box");

                // Only the _0BACK domain hides the second icon box image.
                if (domain != Domain._0BACK)
                {
                    iconImage[1].gameObject.SetActive(true);
                    iconImage[1].sprite = Resources.Load<Sprite>(domainResPath + language + "/main_box2");
                }
                else
                {
                    iconImage[1].gameObject.SetActive(false);
                }
                break;
            case ADType.end:
                if (domain != Domain._1SEC)
                {
                    if (orientation == Orientation.portrait)
                    {
                        endPortImage[0].sprite = Resources.Load<Sprite>(domainResPath + language + "/endpopup_box");
                        endPortImage[1].sprite = Resources.Load<Sprite>(domainResPath + language + "/btn_endpopup_cancel");
                        endPortImage[2].sprite = Resources.Load<Sprite>(domainResPath + language + "/btn_endpopup_end");
                    }
                    else
                    {
                        endLandImage[0].sprite = Resources.Load<Sprite>(domainResPath + language + "/endpopup_box_width");
                        endLandImage[1].sprite = Resources.Load<Sprite>(domainResPath + language + "/btn_endpopup_cancel");
                        endLandImage[2].sprite = Resources.Load<Sprite>(domainResPath + language + "/btn_endpopup_end");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Always scrolls the list back to the start, but builds entries only into an empty parent, so
    /// a list already built is kept and shown again.
    /// </summary>
    void InitADList(Transform parent)
    {
        parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);

        if (parent.childCount != 0)
            return;

        DestroyChildren(parent);
        StartCoroutine(UpdateIconADList(parent));
    }

    void DestroyChildren(Transform parent)
    {
        while (parent.childCount != 0)
        {
            Transform child = parent.GetChild(0);
            // Detaching first makes childCount drop at once; Destroy only takes effect at the end
            // of the frame, so without this the loop would never end.
            child.SetParent(null);

            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Appends one page starting at the current child count: from 0 it builds entries 0 to 11 and
    /// stops when i reaches 12; from 12 it builds 12 to 23. A start that is not a multiple of 12,
    /// e.g. 5, runs only up to 11.
    /// </summary>
    IEnumerator UpdateIconADList(Transform parent)
    {
        int startIdx = parent.childCount;

        if (adInfo == null || startIdx >= adInfo.Length)
            yield break;

        isLodingList = true;

        for (int i = startIdx; i == startIdx || i % addListCnt != 0; i++)
        {
            if (i >= adInfo.Length)
                break;

            ADInfo item = adInfo[i];

            GameObject go = 
                domain == Domain._1SEC ?  Instantiate<GameObject>(end1secADPrefab) : Instantiate<GameObject>(iconADPrefab);

            // The entry's index is used as its object name.
            go.name = item.idx.ToString();

            if (domain != Domain._1SEC)
            {
                StartCoroutine(CachingImg(item.imageURL, go.transform.GetChild(0).GetComponent<RawImage>()));
            }
            else
            {
                StartCoroutine(CachingImg(item.graphicImageURL, go.transform.GetChild(0).GetComponent<RawImage>()));
            }
            go.transform.GetChild(1).GetComponent<Text>().text = item.name;

            if (domain == Domain._1SEC)
            {
                go.transform.GetChild(2).GetComponent<Text>().text = item.content;
            }
            else {
                go.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>(domainResPath + language + "/main_star");
            }


            go.GetComponent<Button>().onClick.RemoveAllListeners();

            AddListener(go.GetComponent<Button>(), item.idx);

            go.transform.SetParent(parent);

            // Position and scale are reset after parenting, since SetParent keeps the world
            // transform by default.
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            go.GetComponent<RectTransform>().localScale = Vector3.one;

            // One entry per frame, so a page of 12 is spread over 12 frames.
            yield return null;
        }

        isLodingList = false;
    }

    /// <summary>
    /// Passing the index as a parameter gives each lambda its own copy of it.
    /// </summary>
    void AddListener(Button b, int i)
    {
        b.onClick.AddListener(() =>
        {
            OpenURL(i);
        });
    }

    /// <summary>
    /// Scroll callback for the list views: the icon strip grows when scrolled fully right (x at 1),
    /// the exit list when scrolled to the bottom (y at 0).
    /// </summary>
    public void UpdateIconADList(Vector2 scrollPosition)
    {
        if (isLodingList || adInfo == null)
            return;

        // The list is routed by the type of its first entry; an ingame list matches neither case
        // and is not extended.
        switch (adInfo[0].type)
        {
            case ADType.icon:

                if (scrollPosition.x >= 1f)
                {
                    StartCoroutine(UpdateIconADList(iconParent));
                }
                break;

            case ADType.end:

                if (scrollPosition.y <= 0f)
                {
                    if (domain != Domain._1SEC)
                    {
                        StartCoroutine(UpdateIconADList(endParent[(int)orientation]));
                    }
                    else
                    {
                        StartCoroutine(UpdateIconADList(endParent1sec[(int)orientation]));
                    }
                }
                break;
        }
    }
    #endregion

    // url 이미지 파일 셋팅
    Texture2D GetTexture(string fileName)
    {
        // The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded file.
        Texture2D Tex2D = new Texture2D(2, 2, TextureFormat.ARGB32, false);

        //iOS, Android 작동.
        Tex2D.LoadImage(File.ReadAllBytes(Application.temporaryCachePath + "/" + fileName));

        return Tex2D;
    }

    void SaveFile(Texture2D tex, string fileName)
    {
        // Copies the pixels into a new ARGB32 texture and encodes it as PNG; the downloaded
        // texture itself stays on the RawImage.
        Texture2D Tex2D = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);

        Tex2D.SetPixels(0, 0, tex.width, tex.height, tex.GetPixels());
        Tex2D.Apply();

        byte[] bytes = Tex2D.EncodeToPNG();
        // The temporary copy is released right after encoding, since only the bytes are needed.
        Destroy(Tex2D);

        File.WriteAllBytes(cachePath + fileName, bytes);
    }

    #region Open URL
    public void OpenURLFrtMd()
    {
        Application.OpenURL(adInfoFrtMd.link);
        // The ADType is cast to STType by ordinal, so the reported name is the STType member at
        // the same position, e.g. alert (2) gives the third member.
        BecomeAdPlugin.Instance.appInstallReady(adInfoFrtMd.code, adInfoFrtMd.pkgName, ((STType)adInfoFrtMd.type).ToString());
    }
    public void OpenURLAlert()
    {
        Application.OpenURL(adInfoAlert.link);
        BecomeAdPlugin.Instance.appInstallReady(adInfoAlert.code, adInfoAlert.pkgName, ((STType)adInfoAlert.type).ToString());
    }

    public void OpenURL(int idx = 0)
    {
        Application.OpenURL(adInfo[idx].link);
        BecomeAdPlugin.Instance.appInstallReady(adInfo[idx].code, adInfo[idx].pkgName, ((STType)adInfo[idx].type).ToString());
    }

    /// <summary>
    /// Reporting names for appInstallReady, taken by ordinal from ADType in the OpenURL methods.
    /// </summary>
    enum STType
    {
        C,
        L,
        AL,
        M,
        A,
        O
    }
    #endregion

    public void NGUIUICameraInput(bool on)
    {
        StartCoroutine(_NGUIUICameraInput(on));
    }
    /// <summary>
    /// Waits one frame, then sets mouse and touch on every active NGUI UICamera in loaded scenes.
    /// </summary>
    IEnumerator _NGUIUICameraInput(bool on)
    {
        yield return null;

        foreach (var item in FindObjectsOfType<UICamera>())
        {
            item.useMouse = on;
            item.useTouch = on;
        }
    }

    public void CloseADFront()
    {
        StartCoroutine(_CloseADFront());
    }

    IEnumerator _CloseADFront()
    {
        // The close takes effect only after the plugin's front-ad timer.
        yield return new WaitForSeconds(BecomeAdPlugin.Instance.getCPMTimer());

        // If the panel was already hidden during the wait, nothing else runs, so several close
        // taps act only once.
        if (!front.activeSelf)
            yield break;

        front.SetActive(false);
        NGUIUICameraInput(true);

        // The alert request marks the front as closed before the caller's delegate runs.
        ReqADAlert();

        ADFrontCloseDel();
    }

    public void CloseADMid()
    {
        StartCoroutine(_CloseADMid());
    }

    IEnumerator _CloseADMid()
    {
        yield return new WaitForSeconds(BecomeAdPlugin.Instance.getLiveCPMTimer());

        if (!mid.activeSelf)
            yield break;

        mid.SetActive(false);
        NGUIUICameraInput(true);

        // The in-game banner returns only if it was enabled in Init.
        if (useBanner[1])
        {
            BecomeAdPlugin.Instance.showBannerInGame(false, false);
        }
    }

    /// <summary>
    /// Hides whichever exit panel matches the domain and orientation, then restores NGUI input and
    /// the main banner.
    /// </summary>
    void CloseADEnd()
    {
        if (domain != Domain._1SEC)
        {
            end[(int)orientation].SetActive(false);
            NGUIUICameraInput(true);

            BecomeAdPluginShowBannerMain();
        }
        else
        {
            end1sec[(int)orientation].SetActive(false);
            NGUIUICameraInput(true);

            BecomeAdPluginShowBannerMain();
        }
    }

    public void ReqADAlert()
    {
        StartCoroutine(_ReqADAlert());
    }

    IEnumerator _ReqADAlert()
    {
        // The flag is set before the 1.5 s delay, so a ReqADFront call during the wait already
        // returns early.
        isClosedADFront = true;
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(RequestADInfo(ADType.alert));
    }

    public void ADFrontCloseDel()
    {
        // A null delegate, as when no front ad was requested, is simply skipped.
        if (ADFrontDel != null)
            ADFrontDel();
    }

    public void BecomeAdPluginShowBannerMain()
    {
        Debug.Log("종료버튼");
        // The plugin is told whether the front ad has been closed and whether the mid ad is
        // showing.
        BecomeAdPlugin.Instance.showBannerMain(IsClosedADFront, IsActiveADMid);
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// The enum name is used as a resource folder, and _1SEC selects separate panels, prefabs and
    /// alert type throughout.
    /// </summary>
    public enum Domain
    {
        _21G,
        _7DAY,
        _0BACK,
        _1SEC
    }

    /// <summary>
    /// Used as an array index for per-orientation panels: portrait 0, landscape 1.
    /// </summary>
    public enum Orientation
    {
        portrait,
        landscape
    }

    /// <summary>
    /// Order matters: the casts to CPMType and STType, and the "type &lt; ingame" test, depend on
    /// these positions.
    /// </summary>
    public enum ADType
    {
        front,
        mid,
        alert,
        icon,
        ingame,
        end
    }

    /// <summary>
    /// Names form Animator state names; none means no animation is played.
    /// </summary>
    public enum AniType
    {
        position,
        scale,
        none
    }

    public delegate void Del();

    /// <summary>
    /// Slot 0 is the main banner and slot 1 the in-game banner; both stay false until Init sets
    /// them.
    /// </summary>
    bool[] useBanner = new bool[2];
}
