/*
 * Shows the main tab's stat values and active-skill buttons from csCharacterController, redrawing
 * on the REFRESH_STATE broadcast. Each skill button is enabled or disabled by its skill's unlock
 * state. Button lists are indexed by position against mCharacterActiveSkillLevel, while skill
 * numbers passed in from buttons are 1-based.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTabControllerMain : csEventListener
{
    public static csTabControllerMain instance;
    public List<GameObject> mBtnContainer = new List<GameObject>();
    public List<GameObject> mBtnColockContainer = new List<GameObject>();
    public List<Text> mTextContainer = new List<Text>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void Listener(string _tag, Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);
        if (_tag == "REFRESH_STATE")
        {
            this.RefreshState();
        }
    }

    /// <summary>
    /// _index is 1-based: _index 2 requests skill 2 and starts the clock at mBtnColockContainer[1].
    /// The clock starts right after the request.
    /// </summary>
    public void ActionSkillEvent(int _index)
    {
        csCharacterController.instance.TryToActionSkill(_index);
        this.mBtnColockContainer[_index - 1].GetComponent<csTabSkillClockButton>().StartClockFunction();
    }

    /// <summary>
    /// A skill at level 0 is locked and gets the p1_icon_lock sprite; an unlocked one gets p1_icon
    /// plus its 1-based number. With _isActive true only unlocked buttons are enabled; with false
    /// all are disabled whatever their level.
    /// </summary>
    public void ActionSkillButtonStateChage(bool _isActive)
    {
        for (int i = 0; i < this.mBtnContainer.Count; i++)
        {
            this.mBtnContainer[i].GetComponent<Image>().sprite = ((csCharacterController.instance.mCharacterActiveSkillLevel[i] != 0) ? this.GetSkillIconSprite("p1_icon" + (i + 1).ToString()) : this.GetSkillIconSprite("p1_icon_lock"));
            if (_isActive)
            {
                this.mBtnContainer[i].GetComponent<Button>().interactable = (csCharacterController.instance.mCharacterActiveSkillLevel[i] != 0);
            }
            else
            {
                this.mBtnContainer[i].GetComponent<Button>().interactable = _isActive;
            }
        }
    }

    private Sprite GetSkillIconSprite(string _spriteName)
    {
        // Resources.Load returns null when no sprite exists at that path.
        return Resources.Load("Images/SkillIcons/" + _spriteName, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Text i shows stat i's statPoint. Index 1 gets a leading plus and a percent sign, indexes 2
    /// and 3 only a percent sign, and the rest show the bare value, so statPoint 15 at index 1
    /// reads "+15%". Button sprites and enabling follow the unlock rule of
    /// ActionSkillButtonStateChage.
    /// </summary>
    public void RefreshState()
    {
        Dictionary<string, string>[] mCharacterStats = csCharacterController.instance.mCharacterStats;
        for (int i = 0; i < this.mTextContainer.Count; i++)
        {
            Dictionary<string, string> stat = mCharacterStats[i];
            string text = stat["statPoint"];
            if (i == 1)
            {
                text = "+" + text + "%";
            }
            else if (i == 2 || i == 3)
            {
                text += "%";
            }
            this.mTextContainer[i].text = text;
        }
        for (int j = 0; j < this.mBtnContainer.Count; j++)
        {
            this.mBtnContainer[j].GetComponent<Image>().sprite = ((csCharacterController.instance.mCharacterActiveSkillLevel[j] != 0) ? this.GetSkillIconSprite("p1_icon" + (j + 1).ToString()) : this.GetSkillIconSprite("p1_icon_lock"));
            this.mBtnContainer[j].GetComponent<Button>().interactable = (csCharacterController.instance.mCharacterActiveSkillLevel[j] != 0);
        }
    }
}
