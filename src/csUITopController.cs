using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The top UI: the daily mission's exclamation mark and the costume and ad buffs.
/// </summary>
public class csUITopController : MonoBehaviour
{
    public static csUITopController instance;

    public Image mMissionExclamationMark;
    public Text mBuffAttackText;
    public Text mBuffGoldText;
    public Image mADBuffAttackIcon;
    public Image mADBuffGoldIcon;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Shown while today's mission reward is not taken; csMissionController keeps the flag under
    /// "MissionReward_" and the short date.
    /// </summary>
    public void initMissionExclamationMark()
    {
        string rewardFlag = csPlayerSecure.GetInstance().GetString("MissionReward_" + DateTime.Now.ToShortDateString());
        mMissionExclamationMark.gameObject.SetActive(rewardFlag == string.Empty);
    }

    /// <summary>
    /// Shows the owned costumes' attack and gold buff sums (percent) and the active ad buffs.
    /// </summary>
    public void RefreshBuffState()
    {
        csTabControllerCloth cloth = csTabControllerCloth.instance;
        mBuffAttackText.text = "+" + cloth.GetClothItemBuffInfo(1).ToString() + "%";
        mBuffGoldText.text = "+" + cloth.GetClothItemBuffInfo(2).ToString() + "%";
        mADBuffAttackIcon.gameObject.SetActive(cloth.GetADBuffInfo(1));
        mADBuffGoldIcon.gameObject.SetActive(cloth.GetADBuffInfo(2));
    }
}
