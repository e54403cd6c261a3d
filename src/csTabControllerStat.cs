/*
 * Redraws each stat upgrade row from csCharacterController on REFRESH_STATE: current and next stat
 * values, the next price and whether it is affordable, then the level. Stat 0 is shown as a bare
 * number and every other stat with a percent sign. In the single-price branch, the displayed price
 * and icon come from statPricePoint and statPriceType. Affordability there is decided from
 * sumPriceType and the sum fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTabControllerStat : csEventListener
{
    /// <summary>
    /// Only the first instance to wake is stored.
    /// </summary>
    public static csTabControllerStat instance;

    public List<GameObject> mStatsitemContainer = new List<GameObject>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void Listener(string _tag, Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);
        if (_tag == "REFRESH_STATE")
        {
            this.RefreshState();
        }
    }

    /// <summary>
    /// Loads a currency icon from Images/CashIcons; the result is null if none matches.
    /// </summary>
    private Sprite GetPriceTypeIcon(string _spriteName)
    {
        return Resources.Load("Images/CashIcons/" + _spriteName, typeof(Sprite)) as Sprite;
    }

    public void RefreshState()
    {
        BigInteger mCharacterGem = csCharacterController.instance.mCharacterGem;
        BigInteger mCharacterGold = csCharacterController.instance.mCharacterGold;
        for (int i = 0; i < this.mStatsitemContainer.Count; i++)
        {
            Dictionary<string, string> stat = csCharacterController.instance.mCharacterStats[i];
            Dictionary<string, string> statNext = csCharacterController.instance.mCharacterStatsNext[i];
            string priceType = statNext["sumPriceType"];
            // Both sums are parsed in base 10 for every row, so both must be numeric strings.
            BigInteger priceGold = new BigInteger(statNext["sumPriceGold"], 10);
            BigInteger priceGem = new BigInteger(statNext["sumPriceGem"], 10);
            if (priceType == "GoldGem")
            {
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceDoubleTypeGem.text = csStringNumberConverter.ConvertStringToAlphabet(priceGem, 2);
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceDoubleTypeGold.text = csStringNumberConverter.ConvertStringToAlphabet(priceGold, 2);
                // Both balances must cover both sums. Example: 200 gems against a sum of 150
                // enables the button only if gold also covers priceGold.
                if (mCharacterGold >= priceGold && mCharacterGem >= priceGem)
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton2.interactable = true;
                }
                else
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton2.interactable = false;
                }
                // Stat 0 is a plain amount: statPoint 120 shows as "120", while a later stat with
                // 5 shows as "5%".
                if (i == 0)
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mStatPoint.text = stat["statPoint"];
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceDoubleTypeInfo.text = statNext["statPoint"];
                }
                else
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mStatPoint.text = stat["statPoint"] + "%";
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceDoubleTypeInfo.text = statNext["statPoint"] + "%";
                }
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton.gameObject.SetActive(false);
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton2.gameObject.SetActive(true);
            }
            else
            {
                // The displayed amount and icon come from statPricePoint and statPriceType, while
                // the affordability check below uses sumPriceType and the sum fields.
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPricePoint.text = csStringNumberConverter.ConvertStringToAlphabet(new BigInteger(statNext["statPricePoint"], 10), 2);
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceTypeImage.sprite = ((statNext["statPriceType"] != "Gold") ? this.GetPriceTypeIcon("p0_gem") : this.GetPriceTypeIcon("p0_gold"));
                // Only one currency is compared here. sumPriceType "Gold" pairs priceGold with
                // gold; any other value pairs priceGem with gems.
                BigInteger price = (!(statNext["sumPriceType"] == "Gold")) ? priceGem : priceGold;
                BigInteger balance = (!(statNext["sumPriceType"] == "Gold")) ? mCharacterGem : mCharacterGold;
                // The button image gets the same color either way; only interactable differs.
                if (balance >= price)
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButtonImage.color = new Color(133f, 133f, 133f, 255f);
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton.interactable = true;
                }
                else
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButtonImage.color = new Color(133f, 133f, 133f, 255f);
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton.interactable = false;
                }
                if (i == 0)
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mStatPoint.text = stat["statPoint"];
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceInfo.text = statNext["statPoint"];
                }
                else
                {
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mStatPoint.text = stat["statPoint"] + "%";
                    this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceInfo.text = statNext["statPoint"] + "%";
                }
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton.gameObject.SetActive(true);
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton2.gameObject.SetActive(false);
            }
            // Stats cap at level 500, and as in the other tabs both price buttons are disabled at
            // the cap.
            if (csCharacterController.instance.mCharacterStatsLevel[i] == 500)
            {
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton.interactable = false;
                this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mPriceButton2.interactable = false;
            }
            // The level label is written after the cap check on every row.
            this.mStatsitemContainer[i].GetComponent<csTabStatsItem>().mStatLevel.text = "Lv." + csCharacterController.instance.mCharacterStatsLevel[i].ToString();
        }
    }

}
