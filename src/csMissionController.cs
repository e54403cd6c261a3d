/*
 * Runs a daily ad-watching mission. A per-day ad count and a per-day reward flag are stored
 * through csPlayerSecure under keys that end in the current date string, so each new date starts
 * from empty values. Every frame, Update refreshes that date, shows the time left until midnight
 * and calls RefreshCountAndUI, which reloads the count and switches between the ad button and the
 * reward button. RewardGem marks the reward as taken, raises the count, grants 500 of point type 2
 * and redraws the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class csMissionController : MonoBehaviour
{
    public static csMissionController instance;


    DateTime mCurrentTime = DateTime.Now;
    string mCurrentDateTime = DateTime.Now.ToLongDateString();

    public Text      mRemainingTime;
    public Text      mRemainingCount;
    public Button    mShowAdButton;
    public Button    mRewordGemButton;
    public Image     mExclamationImage;


    int mAdCount = 0;

    void Awake()
    {
        // Only the first instance becomes the shared instance; later ones leave it unchanged.
        if( instance == null )
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        mCurrentTime = DateTime.Now;

        DateTime tomorrow = DateTime.Now.AddDays(1);
        
        string nextTime = tomorrow.ToShortDateString();
        mCurrentDateTime = mCurrentTime.ToShortDateString();

        // Parsing the date-only string drops the time of day, which gives midnight at the start of
        // tomorrow; at 22:15:30 the difference below is 1 h 44 min 30 s.
        tomorrow = DateTime.Parse(nextTime);
        TimeSpan remainingTime = tomorrow - mCurrentTime;
        string hourString = remainingTime.Hours.ToString();
        string miniteString = remainingTime.Minutes.ToString();
        string secondString = remainingTime.Seconds.ToString();
        mRemainingTime.text = hourString + LO.String("LO_KEY_41") + " " + miniteString + LO.String("LO_KEY_42") + " " + secondString + LO.String("LO_KEY_43");


        RefreshCountAndUI();

    }

    public void RefreshCountAndUI() 
    { 
        string missionCount = csPlayerSecure.GetInstance().GetString("MissionCount_" + mCurrentDateTime);

        // A missing entry for today reads as empty and means no ads have been watched yet; a
        // stored value that is not an integer makes int.Parse throw.
        if (missionCount == string.Empty)
        {
            mAdCount = 0;
        }
        else
        {
            mAdCount = int.Parse(missionCount);
        }

        Debug.Log("MissionCount_" + mCurrentDateTime);

        // Counts 0 to 2 show progress out of 3 along with the ad button; from 3 on, the reward
        // button takes its place.
        if (mAdCount <= 2)
        {
            mRemainingCount.text = LO.String("LO_KEY_44") + " " + mAdCount.ToString() + "/3";
            mRewordGemButton.gameObject.SetActive(false);
            mShowAdButton.gameObject.SetActive(true);
            mExclamationImage.gameObject.SetActive(true);
        }
        // 금일 보상을 받아야함!
        else if (mAdCount >= 3)
        {
            if (CheckMissionReward() == false)
            {
                mRemainingCount.text = LO.String("LO_KEY_45");
                mRewordGemButton.gameObject.SetActive(true);
                mRewordGemButton.interactable = true;
                mShowAdButton.gameObject.SetActive(false);
                mExclamationImage.gameObject.SetActive(true);
            }
            else
            {
                // Any non-empty stored flag counts as claimed, so the reward button stays visible
                // but disabled and shows the same text as the count label.
                mRemainingCount.text = LO.String("LO_KEY_46");
                mRemainingCount.color = Color.red;
                mRewordGemButton.gameObject.SetActive(true);
                mRewordGemButton.gameObject.GetComponentInChildren<Text>().text = LO.String("LO_KEY_46");
                mRewordGemButton.interactable = false;
                mShowAdButton.gameObject.SetActive(false);
                mExclamationImage.gameObject.SetActive(false);
            }
        }

    }

    // 광고 보고 난 이후..
    public void AcceptAdPowerUp()
    { 
        Lib_script.Instance.FreeCharge(0);
    }


    /// <summary>
    /// Increments the count last loaded by RefreshCountAndUI rather than a fresh read, then saves
    /// it under today's key.
    /// </summary>
    public void SetMissionCount()
    {
        mAdCount++;
        csPlayerSecure.GetInstance().SetString("MissionCount_" + mCurrentDateTime, mAdCount.ToString());
    }

    public int GetMissonCount()
    {
        string missionCount = csPlayerSecure.GetInstance().GetString("MissionCount_" + mCurrentDateTime);

        if (missionCount == string.Empty)
        {
            return 0;
        }
        else
        {
            return int.Parse(missionCount);
        }
    }

    public void SetMissionReward()
    {
        csPlayerSecure.GetInstance().SetString("MissionReward_" + mCurrentDateTime, "true");
    }

    public bool CheckMissionReward()
    {
        string rewardFlag = "";

        rewardFlag = csPlayerSecure.GetInstance().GetString("MissionReward_" + mCurrentDateTime);

        return (rewardFlag == string.Empty) ? false : true;
    }

    public void RewardGem()
    {
        SetMissionReward();
        // The flag is saved before RefreshCountAndUI reads it, so the redraw shows the claimed
        // state; the increment pushes the count past 3, which still falls in the reward branch.
        SetMissionCount();
        csCharacterController.instance.SetPoint(2, 500);
        RefreshCountAndUI();
    }

    public void Init()
    {

    }
}
