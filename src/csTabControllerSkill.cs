/*
 * Redraws each active-skill row from csCharacterController on REFRESH_STATE. The price layout
 * matches the passive tab, but there is no percent line. Row i reads mCharacterActive,
 * mCharacterActiveNext and mCharacterActiveSkillLevel at index i, so those must cover every row in
 * mSkillItemContainer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTabControllerSkill : csEventListener
{
    /// <summary>
    /// The names match the sprite names the main tab builds: p1_icon plus a number, and
    /// p1_icon_lock.
    /// </summary>
    public enum SkillIcon
    {
        p1_icon1,
        p1_icon2,
        p1_icon3,
        p1_icon4,
        p1_icon_lock
    }

    /// <summary>
    /// Only the first instance to wake is stored.
    /// </summary>
    public static csTabControllerSkill instance;

    public List<GameObject> mSkillItemContainer = new List<GameObject>();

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
        for (int i = 0; i < this.mSkillItemContainer.Count; i++)
        {
            // The current level's entry supplies the shown name and attack; the next level's entry
            // supplies the price and preview.
            Dictionary<string, string> skill = csCharacterController.instance.mCharacterActive[i];
            this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mSkillName.text = LO.String(skill["skillName"]);
            this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mSkillAttack.text = "x" + skill["skillAtt"] + "%";
            Dictionary<string, string> skillNext = csCharacterController.instance.mCharacterActiveNext[i];
            string priceType = skillNext["sumPriceType"];
            // Both sums are parsed in base 10 for every row, so both must be numeric even when
            // only one currency is charged.
            BigInteger priceGold = new BigInteger(skillNext["sumPriceGold"], 10);
            BigInteger priceGem = new BigInteger(skillNext["sumPriceGem"], 10);
            // A GoldGem price uses mPriceButton2 with both amounts and hides mPriceButton; any
            // other type does the reverse.
            if (priceType == "GoldGem")
            {
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceDoubleTypeGem.text = csStringNumberConverter.ConvertStringToAlphabet(priceGem, 2);
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceDoubleTypeGold.text = csStringNumberConverter.ConvertStringToAlphabet(priceGold, 2);
                // Enabled only when gold covers priceGold and gems cover priceGem; 900 gold
                // against a sum of 1000 leaves it disabled.
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton2.interactable = (mCharacterGold >= priceGold && mCharacterGem >= priceGem);
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceDoubleTypeInfo.text = LO.String("LO_KEY_50") + " " + skillNext["skillAtt"] + "%";
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton.gameObject.SetActive(false);
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton2.gameObject.SetActive(true);
            }
            else
            {
                // Only "Gold" gets the gold icon and the gold amount; every other type falls back
                // to gem.
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceTypeImage.sprite = ((priceType == "Gold") ? this.GetPriceTypeIcon("p0_gold") : this.GetPriceTypeIcon("p0_gem"));
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceInfo.text = LO.String("LO_KEY_50") + " " + skillNext["skillAtt"] + "%";
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPricePoint.text = csStringNumberConverter.ConvertStringToAlphabet((priceType == "Gold") ? priceGold : priceGem, 2);
                // Both balances are checked here too, as in the GoldGem branch.
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton.interactable = (mCharacterGold >= priceGold && mCharacterGem >= priceGem);
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton.gameObject.SetActive(true);
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton2.gameObject.SetActive(false);
            }
            // At level 100 both price buttons are disabled, the GoldGem one too.
            if (csCharacterController.instance.mCharacterActiveSkillLevel[i] == 100)
            {
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton.interactable = false;
                this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mPriceButton2.interactable = false;
            }
            // Written after the level 100 check, so the label always shows the current level.
            this.mSkillItemContainer[i].GetComponent<csTabSkillItem>().mSkillLevel.text = "Lv." + csCharacterController.instance.mCharacterActiveSkillLevel[i].ToString();
        }
    }
}
