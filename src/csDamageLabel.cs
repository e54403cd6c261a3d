/*
 * Shows a floating damage number that keeps its authored text color, or turns red for a critical
 * hit, then destroys itself 0.4 seconds after it starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class csDamageLabel : MonoBehaviour
{

    public UnityEngine.UI.Text mDamageText;
    Vector4 mDamageLabelColor;
    public bool mIsCritical = false;
    // Use this for initialization
    void Start()
    {
        // Caches the authored color so that non-critical labels show it unchanged.
        mDamageLabelColor = mDamageText.color;
        mDamageText.color = mIsCritical == false ? mDamageLabelColor : new Vector4(255, 0, 0, 255);
        Destroy(gameObject, 0.4f);
    }

    IEnumerator SpriteColorAlphaZero(GameObject _targeObj)
    {
        var t = 1.0f;
        while (t >= 0.0f)
        {
            mDamageLabelColor[3] = t;
            mDamageText.color = mDamageLabelColor;
            yield return new WaitForFixedUpdate();
            t -= 0.05f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
