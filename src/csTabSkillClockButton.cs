using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cool-down clock that covers an active skill's button after use: it counts down the skill's
/// skillCoolTime, then hides so the button is usable again.
/// </summary>
public class csTabSkillClockButton : MonoBehaviour
{
    public Text mClockText;

    private float mRemainTime = 0f;

    /// <summary>
    /// The clock at index i of csTabControllerMain's clock list belongs to active skill i.
    /// </summary>
    public void StartClockFunction()
    {
        int index = csTabControllerMain.instance.mBtnColockContainer.IndexOf(gameObject);
        mRemainTime = float.Parse(csCharacterController.instance.mCharacterActive[index]["skillCoolTime"]);
        mClockText.text = ((int)System.Math.Ceiling(mRemainTime)).ToString();
        gameObject.SetActive(true);
    }

    void Update()
    {
        mRemainTime -= Time.deltaTime;
        mClockText.text = ((int)System.Math.Ceiling(mRemainTime)).ToString();
        if (mRemainTime <= 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
