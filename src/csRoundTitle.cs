using UnityEngine;
using UnityEngine.UI;


public class csRoundTitle : MonoBehaviour
{
    public UnityEngine.UI.Text mRoundText;

    // Use this for initialization
    void Start()
    {
        // The title stays on screen for two seconds, then destroys itself.
        Destroy(gameObject, 2.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }

}
