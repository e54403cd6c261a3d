/*
 * Shows a reward popup that swaps its icon for a gem sprite when the reward is not gold, then
 * destroys itself after half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class csRewardLabel : MonoBehaviour
{
    public UnityEngine.UI.Text mRewardPointText;
    public UnityEngine.UI.Image mRewardPointType;
    public bool mIsGold = true;
	// Use this for initialization
	void Start()
    {
        if(!mIsGold)
        {
            mRewardPointType.sprite = GetPriceTypeIcon("p0_gem");
        }
        Destroy(gameObject, 0.5f);
    }
	
	// Update is called once per frame
	void Update()
    {
	
	}

    Sprite GetPriceTypeIcon(string _spriteName)
    {
        // Returns null if no Sprite exists under that Resources path.
        Sprite _sprite = Resources.Load("Images/CashIcons/" + _spriteName, typeof(Sprite)) as Sprite;
        return _sprite;
    }

}
