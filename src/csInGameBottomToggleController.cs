using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bottom toggles: each opens one tab (stat, skill, passive, costume) inside the top bar
/// (csTabFirstBar), which holds the tabs; DisableToggle closes them.
/// </summary>
public class csInGameBottomToggleController : MonoBehaviour
{
    public GameObject mTabFirstBar;

    public List<GameObject> mTabContainer = new List<GameObject>();

    /// <summary>
    /// Shows the bar with tab _index only, and refreshes it, as hidden tabs miss the refreshes.
    /// </summary>
    public void EnableToggle(int _index)
    {
        mTabFirstBar.SetActive(true);
        for (int i = 0; i < mTabContainer.Count; i++)
        {
            mTabContainer[i].SetActive(i == _index);
        }
        csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
    }

    public void DisableToggle()
    {
        mTabFirstBar.SetActive(false);
    }
}
