/*
 * Drives the costume tab: it copies five costume rows from the costume table into mProductList,
 * spawns one prefab item per row, and marks each item as worn, owned, affordable or too expensive.
 * Ownership and ad buffs are string flags in csPlayerSecure, keyed by costume or buff number, and
 * each refresh reads them back. Awake must run InitProduct first, because RefreshState indexes
 * mClothGameObjArr and InitProduct fills it. When a video ad finishes, the static
 * BecomeVideoAdsFinished event turns on the buff chosen by the last ShowADBuffVideo call and
 * redraws the buff buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTabControllerCloth : csEventListener
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static csTabControllerCloth instance;

    public GameObject mClothPrefab;

    public GameObject mClothParentObject;

    /// <summary>
    /// One dictionary per costume: index i holds table row i + 1. The table's productIsHit value is
    /// stored here under productHitIs.
    /// </summary>
    public Dictionary<string, string>[] mProductList;

    public int[] mitemStateArr = new int[]
    {
        3,
        3,
        3,
        3,
        3
    };

    public GameObject mUIAudioManager;

    public GameObject mBuffIconGoldUp;

    public GameObject mBuffIconSpeedUp;

    public GameObject mBuffIconAttackUp;

    public Button mButtonADBuffGold;

    public Button mButtonADBuffAttack;

    public GameObject mTabScrollBar;

    /// <summary>
    /// The ad buff (1 attack, 2 gold) whose video was last shown.
    /// </summary>
    private int mADBuffType;

    /// <summary>
    /// Number of costume rows read, starting at row 1. mClothGameObjArr must have at least this
    /// many slots, because InitProduct writes one item per row.
    /// </summary>
    private int mProductCnt = 5;

    /// <summary>
    /// Slot j holds the item for costume j + 1. RefreshState walks the full length, so every slot
    /// must be filled before it runs.
    /// </summary>
    public GameObject[] mClothGameObjArr = new GameObject[5];

    public bool[] mClothExistArr = new bool[5];

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // InitProduct ends in RefreshState, which already calls RefreshBuffIcon.
        // csUITopController.instance must exist by this point for both calls.
        this.InitProduct();
        this.RefreshBuffIcon();
        BecomeVideoAds.BecomeVideoAdsFinished += this.ADBuffVideoFinished;
    }

    private void OnDestroy()
    {
        // The event is static, so without this removal it would keep calling ADBuffVideoFinished
        // on a destroyed tab.
        BecomeVideoAds.BecomeVideoAdsFinished -= this.ADBuffVideoFinished;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Sums productBuffInfo over each owned costume whose productBuffType matches: _type 1 counts
    /// "attack" and any other value counts "gold". Example: owning costumes 1 and 3 with attack
    /// buffs 10 and 20, plus costume 2 with a gold buff, gives 30 for _type 1. Rows are read fresh
    /// from the table, not from mProductList. The ownership check may also write a "false" flag for
    /// a costume that has none yet.
    /// </summary>
    public int GetClothItemBuffInfo(int _type)
    {
        int buffSum = 0;
        if (_type == 1)
        {
            for (int i = 0; i < this.mProductCnt; i++)
            {
                if (GetClothItemExist(i + 1))
                {
                    Dictionary<string, string> tableDictionary = csTableManager.GetInstance().GetTableDictionary(csTableManager.TableKey.TableKey_Costume, (i + 1).ToString());
                    if (tableDictionary["productBuffType"].Equals("attack"))
                    {
                        // int.Parse throws if the table holds a non-integer buff value.
                        buffSum += int.Parse(tableDictionary["productBuffInfo"]);
                    }
                }
            }
        }
        else
        {
            for (int j = 0; j < this.mProductCnt; j++)
            {
                if (GetClothItemExist(j + 1))
                {
                    Dictionary<string, string> tableDictionary = csTableManager.GetInstance().GetTableDictionary(csTableManager.TableKey.TableKey_Costume, (j + 1).ToString());
                    if (tableDictionary["productBuffType"].Equals("gold"))
                    {
                        buffSum += int.Parse(tableDictionary["productBuffInfo"]);
                    }
                }
            }
        }
        return buffSum;
    }

    /// <summary>
    /// Returns true only when every costume is saved as bought. The comparison ignores case
    /// because the saved value may be "True" from bool.ToString or "true" from the package setter.
    /// </summary>
    public bool GetClothItemAllCheck()
    {
        int boughtCount = 0;
        for (int i = 1; i <= this.mProductCnt; i++)
        {
            string key = "CharacterCostumeBuy_" + i.ToString();
            string bought = csPlayerSecure.GetInstance().GetString(key);
            if (bought.Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                boughtCount++;
            }
        }
        return boughtCount == this.mProductCnt;
    }

    /// <summary>
    /// Reads the purchase flag for a 1-based costume number. An empty stored value is saved as
    /// "false" and reported as not owned. Otherwise bool.Parse, which ignores case, accepts both
    /// "True" and "true".
    /// </summary>
    public bool GetClothItemExist(int _clothIndex)
    {
        string key = "CharacterCostumeBuy_" + _clothIndex.ToString();
        string text = csPlayerSecure.GetInstance().GetString(key);
        if (text == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString(key, "false");
            return false;
        }
        // Any stored text other than a true or false word makes bool.Parse throw.
        return bool.Parse(text);
    }

    /// <summary>
    /// Stores bool.ToString output, so flags written here read "True" or "False".
    /// </summary>
    public void SetClothItem(int _clothIndex, bool _chageData)
    {
        string key = "CharacterCostumeBuy_" + _clothIndex.ToString();
        csPlayerSecure.GetInstance().SetString(key, _chageData.ToString());
    }

    /// <summary>
    /// Marks costumes 1 through mProductCnt as bought using lowercase "true", which both readers
    /// accept.
    /// </summary>
    public void SetClothItem5Package()
    {
        for (int i = 0; i < this.mProductCnt; i++)
        {
            string key = "CharacterCostumeBuy_" + (i + 1).ToString();
            csPlayerSecure.GetInstance().SetString(key, "true");
        }
    }

    /// <summary>
    /// Lets the base listener handle the tag first, then redraws the items on REFRESH_STATE.
    /// </summary>
    public override void Listener(string _tag, Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);
        if (_tag == "REFRESH_STATE")
        {
            this.RefreshState();
        }
    }

    /// <summary>
    /// Builds mProductList only if it is still null, then sets the ad buttons. The attack ad button
    /// stays visible only while no owned costume gives an attack buff and the attack ad buff is
    /// off; the gold button follows the same rule. Both buff icons are shown in every case, and the
    /// top bar is asked to redraw its buff state at the end.
    /// </summary>
    public void RefreshBuffIcon()
    {
        if (this.mProductList == null)
        {
            this.mProductList = new Dictionary<string, string>[this.mProductCnt];
            for (int i = 0; i < this.mProductCnt; i++)
            {
                Dictionary<string, string> tableDictionary = csTableManager.GetInstance().GetTableDictionary(csTableManager.TableKey.TableKey_Costume, (i + 1).ToString());
                this.mProductList[i] = new Dictionary<string, string>();
                this.mProductList[i].Add("productName", tableDictionary["productName"]);
                this.mProductList[i].Add("productPrice", tableDictionary["productPrice"]);
                this.mProductList[i].Add("productBuffType", tableDictionary["productBuffType"]);
                this.mProductList[i].Add("productBuffTitle", tableDictionary["productBuffTitle"]);
                this.mProductList[i].Add("productBuffInfo", tableDictionary["productBuffInfo"]);
                this.mProductList[i].Add("productImage", tableDictionary["productImage"]);
                this.mProductList[i].Add("productHitIs", tableDictionary["productIsHit"]);
                this.mProductList[i].Add("productClothIndex", tableDictionary["productClothIndex"]);
                this.mProductList[i].Add("productCosImage", tableDictionary["productCosImage"]);
            }
        }

        // Type 1 means attack in both GetClothItemBuffInfo and GetADBuffInfo, so the AD_BUFF_1
        // flag pairs with attack costumes.
        if ((this.GetClothItemBuffInfo(1) <= 0 && !this.GetADBuffInfo(1)))
        {
            mBuffIconAttackUp.SetActive(true);
            mButtonADBuffAttack.gameObject.SetActive(true);
        }
        else
        {
            mBuffIconAttackUp.SetActive(true);
            mButtonADBuffAttack.gameObject.SetActive(false);
        }

        // Type 2 selects gold in both calls, matching the AD_BUFF_2 key written by
        // ADBuffVideoFinished.
        if ((this.GetClothItemBuffInfo(2) <= 0 && !this.GetADBuffInfo(2)))
        {
            mBuffIconGoldUp.SetActive(true);
            mButtonADBuffGold.gameObject.SetActive(true);
        }
        else
        {
            mBuffIconGoldUp.SetActive(true);
            mButtonADBuffGold.gameObject.SetActive(false);
        }

        csUITopController.instance.RefreshBuffState();
    }

    /// <summary>
    /// The ad-buff buttons' action (_type 1 attack, 2 gold): plays the video ad.
    /// </summary>
    public void ShowADBuffVideo(int _type)
    {
        // Stored for ADBuffVideoFinished, which runs later from the ad event and has no parameter
        // telling it which buff was chosen.
        this.mADBuffType = _type;
        Lib_script.Instance.VideoAdview();
    }

    /// <summary>
    /// A finished video turns its ad buff on, which hides its button and shows its icon.
    /// </summary>
    private void ADBuffVideoFinished()
    {
        // The key is built from whatever mADBuffType last held, so ShowADBuffVideo has to run
        // before the video finishes.
        csPlayerSecure.GetInstance().SetString("AD_BUFF_" + this.mADBuffType.ToString(), "true");
        this.RefreshBuffIcon();
    }

    /// <summary>
    /// Uses the same read-or-initialise steps as GetClothItemExist, keyed AD_BUFF_ plus the type.
    /// An empty value becomes "false" and reports the buff as off.
    /// </summary>
    public bool GetADBuffInfo(int _type)
    {
        string key = "AD_BUFF_" + _type.ToString();
        string text = csPlayerSecure.GetInstance().GetString(key);
        if (text == string.Empty)
        {
            csPlayerSecure.GetInstance().SetString(key, "false");
            return false;
        }
        return bool.Parse(text);
    }

    /// <summary>
    /// Gives each item a state code and has it redraw itself. The code is 2 when its
    /// productCosImage equals the worn costume key, else 1 when owned, else 3 when gems cover the
    /// price, else 4. Worn is checked first, so a worn costume is never shown as merely owned.
    /// Example: with 500 gems, a costume that is neither worn nor owned gets 3 at price 300 and 4
    /// at price 800.
    /// </summary>
    public void RefreshState()
    {
        BigInteger mCharacterGem = csCharacterController.instance.mCharacterGem;
        Debug.Log("옷장 UI 리플리쉬 중 보석수 : " + mCharacterGem.ToString());
        string wornCosImage = csPlayerSecure.GetInstance().GetString("CharacterCostume");
        // With no saved worn costume, every item is compared against "0_1_normal".
        wornCosImage = ((!wornCosImage.Equals(string.Empty)) ? wornCosImage : "0_1_normal");
        // The loop runs over the item array but reads mProductList at the same index, so both need
        // the same count.
        for (int i = 0; i < this.mClothGameObjArr.Length; i++)
        {
            Dictionary<string, string> product = this.mProductList[i];
            int clothIndex = i + 1;
            int state = 0;
            string cosImage = product["productCosImage"];
            if (cosImage.Equals(wornCosImage))
            {
                state = 2;
            }
            else if (this.GetClothItemExist(clothIndex))
            {
                state = 1;
            }
            else
            {
                // The price is parsed and compared with gems only when the costume is neither worn
                // nor owned.
                int price = int.Parse(product["productPrice"]);
                if (mCharacterGem >= price)
                {
                    state = 3;
                }
                else
                {
                    state = 4;
                }
            }
            this.mClothGameObjArr[i].GetComponent<csTabClothItem>().mClothItemState = state;
            this.mClothGameObjArr[i].GetComponent<csTabClothItem>().RefreshState();
        }
        // The ad buttons depend on ownership, so they are redrawn after each state refresh.
        this.RefreshBuffIcon();
    }

    public void TopListProduct()
    {
        // Sets the list scrollbar to value 1, its maximum.
        mTabScrollBar.GetComponent<Scrollbar>().value = 1f;
    }

    /// <summary>
    /// Copies rows 1 to mProductCnt from the costume table. It then instantiates one prefab per row
    /// under mClothParentObject and fills in its texts, hit flag, image keys and cloth index.
    /// RefreshState and TopListProduct come last because they need mClothGameObjArr filled.
    /// </summary>
    public void InitProduct()
    {
        this.mProductList = new Dictionary<string, string>[this.mProductCnt];
        for (int i = 0; i < this.mProductCnt; i++)
        {
            Dictionary<string, string> tableDictionary = csTableManager.GetInstance().GetTableDictionary(csTableManager.TableKey.TableKey_Costume, (i + 1).ToString());
            this.mProductList[i] = new Dictionary<string, string>();
            this.mProductList[i].Add("productName", tableDictionary["productName"]);
            this.mProductList[i].Add("productPrice", tableDictionary["productPrice"]);
            this.mProductList[i].Add("productBuffType", tableDictionary["productBuffType"]);
            this.mProductList[i].Add("productBuffTitle", tableDictionary["productBuffTitle"]);
            this.mProductList[i].Add("productBuffInfo", tableDictionary["productBuffInfo"]);
            this.mProductList[i].Add("productImage", tableDictionary["productImage"]);
            // The table key productIsHit is renamed productHitIs here, and the item setup below
            // reads it under the new name.
            this.mProductList[i].Add("productHitIs", tableDictionary["productIsHit"]);
            this.mProductList[i].Add("productClothIndex", tableDictionary["productClothIndex"]);
            this.mProductList[i].Add("productCosImage", tableDictionary["productCosImage"]);
        }
        for (int j = 0; j < this.mProductCnt; j++)
        {

            GameObject clothItem = UnityEngine.Object.Instantiate<GameObject>(this.mClothPrefab, this.mClothParentObject.transform);
            Dictionary<string, string> product = this.mProductList[j];
            clothItem.GetComponent<csTabClothItem>().mTextProductTitle.text = LO.String(product["productName"]);
            clothItem.GetComponent<csTabClothItem>().mTextPriceTitle.text = product["productPrice"];
            clothItem.GetComponent<csTabClothItem>().mTextBuffTitle.text = LO.String(product["productBuffTitle"]);
            // The buff text is the raw number followed by LO.String of LO_KEY_49.
            clothItem.GetComponent<csTabClothItem>().mTextBuffInfo.text = product["productBuffInfo"] + " " + LO.String("LO_KEY_49");
            // Only the exact lowercase "true" sets the hit flag; "True" does not.
            clothItem.GetComponent<csTabClothItem>().mIsHit = product["productHitIs"].Equals("true");
            clothItem.GetComponent<csTabClothItem>().mProductImageString = product["productImage"];
            clothItem.GetComponent<csTabClothItem>().mClothIndex = int.Parse(product["productClothIndex"]);
            clothItem.GetComponent<csTabClothItem>().mCosImageKey = product["productCosImage"];
            // Resets local scale to 1 after parenting.
            clothItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // The listener plays the click sound, then buys or wears the entry.
            clothItem.GetComponent<csTabClothItem>().mButton.onClick.AddListener(delegate
            {
                // clothItem is declared inside the loop, so each delegate captures its own item
                // rather than the last one created.
                this.mUIAudioManager.GetComponent<csUIButtonAudioManager>().OnClickButtonPlaySound();
                clothItem.GetComponent<csTabClothItem>().BtnClickCloth();
            });
            clothItem.SetActive(true);
            // Slot j pairs the item with mProductList[j], the index RefreshState relies on.
            this.mClothGameObjArr[j] = clothItem;
        }

        this.RefreshState();
        this.TopListProduct();
    }
}
