/*
 * Shows four localized permission texts, and on the next button either asks for permission through
 * BecomeAdPlugin or, once it is granted, loads SceneIntro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csPermissionController : MonoBehaviour
{
    public UIButton mButtonObject;

    public UILabel mPermissionLabel01;
    public UILabel mPermissionLabel02;
    public UILabel mPermissionLabel03;
    public UILabel mPermissionLabel04;

    // Start is called before the first frame update
    void Start()
    {
        mPermissionLabel01.text = LO.String("LO_PERMISSION_1");
        mPermissionLabel02.text = LO.String("LO_PERMISSION_2");
        // Labels 03 and 04 are filled from keys 4 and 3, in that order.
        mPermissionLabel03.text = LO.String("LO_PERMISSION_4");
        mPermissionLabel04.text = LO.String("LO_PERMISSION_3");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ButtonActionNext()
    {
        Debug.Log("ButtonActionNext1");

        // After a request the player must press the button again, because nothing here loads the
        // scene when permission is granted.
        if (!BecomeAdPlugin.Instance.checkPermission())
            BecomeAdPlugin.Instance.requestPermission();
        else
            SceneManager.LoadScene("SceneIntro");

        Debug.Log("ButtonActionNext2");
        Debug.Log("ButtonActionNext3");
    }
}
