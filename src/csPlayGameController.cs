/*
 * Sets up the play scene. Start keeps the screen awake, calls the table and time-sync singletons,
 * initialises car data and the mission exclamation mark, hides the first tab bar and starts a
 * once-per-second idle attack. Idle attacks and touch attacks both pass through TryToTouchAttack
 * to the character controller. Buttons can also clear saved data and reload the scene, or add
 * fixed amounts of point types 1 and 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class csPlayGameController : csEventListener
{
    public static csPlayGameController instance;

    public csPopupController mPopupController;
    public csUITopController mTopUIController;
    public csUIBottomController mBottomController;

    public csSpriteController mSpriteController;
    public csCharacterController mCharacterController;
    public csCarController mCarController;

    public csTabControllerCloth mTabControllerCloth;

    public csTabFirstBar mTabFirstBar;


    public List<Camera> mCameraContainer = new List<Camera>();


    void Awake()
    {
        if( instance == null )
        {
            instance = this;
        }
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        csTableManager.GetInstance();
        csTimeSyncManager.GetInstance().CheckServerTime(false);
        

        InitDefaultGameData();

        mTabFirstBar.gameObject.SetActive(false);

        // The IsInvoking check stops a second repeat from being scheduled if one is already
        // running; the first attack fires after 1 s, then every 1 s.
        if (!IsInvoking("InvokeIdleAttack"))
        {
            InvokeRepeating("InvokeIdleAttack", 1, 1);
        }
    }

    void Update()
    {

    }

    public void BtnClickDataClearReload()
    {
        csDataReadWriteManager.GetInstance().ClearAllDataReload();

        // Reloading the active scene by name runs Start again on fresh objects after the data has
        // been cleared.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BtnClickGoldAdd()
    {
        csCharacterController.instance.SetPoint(1, new BigInteger("99999999999999", 10));
    }

    public void BtnClickGemAdd()
    {
        csCharacterController.instance.SetPoint(2, new BigInteger("809288960", 10));
    }


    /// <summary>
    /// Searches the scene for an object named PlayGameController on every call, and returns null if
    /// it is absent.
    /// </summary>
    public static csPlayGameController GetPlayGameController()
    {
        GameObject playControllerObj = GameObject.Find("PlayGameController");

        if (playControllerObj != null)
        {
            csPlayGameController gameController = playControllerObj.GetComponent<csPlayGameController>();
            return gameController;
        }

        return null;
    }

    public void InitDefaultGameData()
    {
        mCarController.InitCarInfo();
        
        csUITopController.instance.initMissionExclamationMark();
    }


    // Listener를 받고 처리하기 위한 부분
    public void ButtonActionTest()
    {
        Debug.Log("ButtonActionTest");
    }

    public void ButtonActionShowPopup()
    {
        csSoundDelegater.PlayEffect("Snd_Button_Default_New", 0.0f);
        mPopupController.ShowPopupTest("TEST");
    }

    public override void Listener(string _tag, Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);
    }


    public void InvokeIdleAttack()
    {
        // Vector2.zero converts implicitly to a Vector3 at the origin, which is used as the damage
        // label position.
        TryToTouchAttack(Vector2.zero);
    }

    public void TryToTouchAttack(Vector3 _damageLabelPosition)
    {
        mCharacterController.TryToAttack(_damageLabelPosition);
    }
}
