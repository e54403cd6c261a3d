using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car the character hits. Each round's car has more hit points and pays more gold; the round
/// is kept under "CarRound".
/// </summary>
public class csCarController : MonoBehaviour
{
    public static csCarController instance;

    public int mCarRound = 1;
    public BigInteger mCarHitPoint;
    public BigInteger mCarRewardPoint;

    public Text mCarHitPointText;
    public GameObject mRoundTitlePrefab;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Sets up the saved round's car: 10 x round x round hit points, paying 5 x round x round gold,
    /// and shows the round's title.
    /// </summary>
    public void InitCarInfo()
    {
        string round = csPlayerSecure.GetInstance().GetString("CarRound");
        mCarRound = (round == string.Empty) ? 1 : int.Parse(round);
        mCarHitPoint = (BigInteger)10 * mCarRound * mCarRound;
        mCarRewardPoint = (BigInteger)5 * mCarRound * mCarRound;
        mCarHitPointText.text = csStringNumberConverter.ConvertStringToAlphabet(mCarHitPoint, 2);

        GameObject title = Instantiate(mRoundTitlePrefab, mRoundTitlePrefab.transform.parent);
        title.GetComponent<csRoundTitle>().mRoundText.text = "ROUND " + mCarRound.ToString();
        title.SetActive(true);
    }

    /// <summary>
    /// Returns true when the hit breaks the car; the next round's car then takes its place.
    /// </summary>
    public bool TakeDamage(BigInteger _damage)
    {
        mCarHitPoint = mCarHitPoint - _damage;
        if (mCarHitPoint > 0)
        {
            mCarHitPointText.text = csStringNumberConverter.ConvertStringToAlphabet(mCarHitPoint, 2);
            return false;
        }
        csPlayerSecure.GetInstance().SetString("CarRound", (mCarRound + 1).ToString());
        InitCarInfo();
        return true;
    }
}
