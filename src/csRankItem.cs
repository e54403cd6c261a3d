using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the rank list, filled by csRankController; the player's own row is marked.
/// </summary>
public class csRankItem : MonoBehaviour
{
    public Text mTextNick;
    public Text mTextPoint;
    public Text mTextRank;
    public bool misMyRank = false;

    void Start()
    {
        // The player's own row is shown in yellow.
        if (misMyRank)
        {
            mTextNick.color = mTextPoint.color = mTextRank.color = Color.yellow;
        }
    }
}
