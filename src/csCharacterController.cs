using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's character: the balances and counters (kept in csPlayerSecure), and the stat,
/// active-skill and passive lists the tabs show, built from the tables and the saved levels.
/// </summary>
public class csCharacterController : MonoBehaviour
{
    public static csCharacterController instance;

    public BigInteger mCharacterGold;
    public BigInteger mCharacterGem;
    public BigInteger mCharBasicAttactCount;
    public BigInteger mCharCarFinishCount;

    /// <summary>
    /// The worn costume's number: the first part of its image key (the default "0_1_normal" gives 0).
    /// </summary>
    public int mCharCosData;

    // Each list has one row per table entry at the saved level; the "Next" rows are the values
    // after buying the csTabFirstBar quantity of levels, with what those levels cost.
    public Dictionary<string, string>[] mCharacterStats;
    public Dictionary<string, string>[] mCharacterStatsNext;
    public int[] mCharacterStatsLevel;
    public Dictionary<string, string>[] mCharacterActive;
    public Dictionary<string, string>[] mCharacterActiveNext;
    public int[] mCharacterActiveSkillLevel;
    public Dictionary<string, string>[] mCharacterPassive;
    public Dictionary<string, string>[] mCharacterPassiveNext;
    public int[] mCharacterPassiveLevel;

    public GameObject mDamageLabelPrefab;
    public GameObject mRewardLabelPrefab;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        mCharacterGold = LoadPoint("CharacterGold");
        mCharacterGem = LoadPoint("CharacterGem");
        mCharBasicAttactCount = LoadPoint("CharBasicAttactCount");
        mCharCarFinishCount = LoadPoint("CharCarFinishCount");
        string costume = csPlayerSecure.GetInstance().GetString("CharacterCostume");
        mCharCosData = int.Parse(((costume == string.Empty) ? "0_1_normal" : costume).Split('_')[0]);
        InitCharacterStat(0, 0);
    }

    void Start()
    {
        csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
    }

    private BigInteger LoadPoint(string _key)
    {
        string point = csPlayerSecure.GetInstance().GetString(_key);
        return new BigInteger((point == string.Empty) ? "0" : point, 10);
    }

    /// <summary>
    /// Builds the lists of _listType (0 all, 1 stats, 2 active skills, 3 passives); _isRefresh 1
    /// then refreshes the screen. Stats start at level 1 and stop at 500, skills start unlearnt
    /// (level 0) and stop at 100.
    /// </summary>
    public void InitCharacterStat(int _listType, int _isRefresh)
    {
        // Any kept buy quantity other than 1 counts as 10, as csTabFirstBar shows it.
        string nextLevelPoint = csPlayerSecure.GetInstance().GetString("SkillNextLevelPoint");
        int count = (nextLevelPoint == string.Empty || nextLevelPoint == "1") ? 1 : 10;
        if (_listType == 0 || _listType == 1)
        {
            mCharacterStatsLevel = BuildList(csTableManager.TableKey.TableKey_Stat, "CharacterStatLevel_", 1, 500, count, out mCharacterStats, out mCharacterStatsNext);
        }
        if (_listType == 0 || _listType == 2)
        {
            mCharacterActiveSkillLevel = BuildList(csTableManager.TableKey.TableKey_Skill, "CharacterActiveLevel_", 0, 100, count, out mCharacterActive, out mCharacterActiveNext);
        }
        if (_listType == 0 || _listType == 3)
        {
            mCharacterPassiveLevel = BuildList(csTableManager.TableKey.TableKey_Passive, "CharacterPassiveLevel_", 0, 100, count, out mCharacterPassive, out mCharacterPassiveNext);
        }
        if (_isRefresh == 1)
        {
            csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
        }
    }

    private int[] BuildList(csTableManager.TableKey _table, string _levelKey, int _firstLevel, int _maxLevel, int _count, out Dictionary<string, string>[] _rows, out Dictionary<string, string>[] _nextRows)
    {
        int[] levels = new int[4];
        _rows = new Dictionary<string, string>[4];
        _nextRows = new Dictionary<string, string>[4];
        for (int i = 0; i < 4; i++)
        {
            Dictionary<string, string> table = csTableManager.GetInstance().GetTableDictionary(_table, (i + 1).ToString());
            string level = csPlayerSecure.GetInstance().GetString(_levelKey + (i + 1).ToString());
            levels[i] = (level == string.Empty) ? _firstLevel : int.Parse(level);
            _rows[i] = MakeRow(table, levels[i], levels[i]);
            _nextRows[i] = MakeRow(table, levels[i], Math.Min(levels[i] + _count, _maxLevel));
        }
        return levels;
    }

    /// <summary>
    /// The values at _toLevel, priced for the levels after _fromLevel up to _toLevel: level k costs
    /// k times the table's gold and gem prices (0 in a currency the row is not priced in).
    /// </summary>
    private Dictionary<string, string> MakeRow(Dictionary<string, string> _table, int _fromLevel, int _toLevel)
    {
        BigInteger gold = 0;
        BigInteger gem = 0;
        for (int k = _fromLevel + 1; k <= _toLevel; k++)
        {
            gold = gold + new BigInteger(_table["priceGold"], 10) * k;
            gem = gem + new BigInteger(_table["priceGem"], 10) * k;
        }
        string priceType = _table["priceType"];
        Dictionary<string, string> row = new Dictionary<string, string>();
        row["skillName"] = _table["name"];
        row["statPoint"] = row["skillAtt"] = GetLevelValue(_table, "point", _toLevel);
        row["skillPer"] = GetLevelValue(_table, "per", _toLevel);
        row["skillCoolTime"] = _table["coolTime"];
        row["statPriceType"] = row["sumPriceType"] = priceType;
        row["statPricePoint"] = ((priceType == "Gem") ? gem : gold).ToString();
        row["sumPriceGold"] = gold.ToString();
        row["sumPriceGem"] = gem.ToString();
        row["level"] = _toLevel.ToString();
        return row;
    }

    /// <summary>
    /// Buys row _index of list _listType (1 stats, 2 active skills, 3 passives): pays the Next
    /// row's prices and saves the level they were for.
    /// </summary>
    public void BuyCharacterStat(int _listType, int _index)
    {
        Dictionary<string, string> next = new[] { mCharacterStatsNext, mCharacterActiveNext, mCharacterPassiveNext }[_listType - 1][_index];
        SetPoint(1, 0 - new BigInteger(next["sumPriceGold"], 10));
        SetPoint(2, 0 - new BigInteger(next["sumPriceGem"], 10));
        string levelKey = new[] { "CharacterStatLevel_", "CharacterActiveLevel_", "CharacterPassiveLevel_" }[_listType - 1];
        csPlayerSecure.GetInstance().SetString(levelKey + (_index + 1).ToString(), next["level"]);
        InitCharacterStat(_listType, 1);
    }

    /// <summary>
    /// The table's value at level 1, plus its growth for each level above; 0 while unlearnt.
    /// </summary>
    private string GetLevelValue(Dictionary<string, string> _table, string _column, int _level)
    {
        if (_level == 0)
        {
            return "0";
        }
        return (int.Parse(_table[_column]) + int.Parse(_table[_column + "Grow"]) * (_level - 1)).ToString();
    }

    /// <summary>
    /// _type 1 adds gold, 2 adds gems; the balance is saved and the screen refreshed.
    /// </summary>
    public void SetPoint(int _type, BigInteger _point)
    {
        if (_type == 1)
        {
            mCharacterGold = mCharacterGold + _point;
            csPlayerSecure.GetInstance().SetString("CharacterGold", mCharacterGold.ToString());
        }
        else
        {
            mCharacterGem = mCharacterGem + _point;
            csPlayerSecure.GetInstance().SetString("CharacterGem", mCharacterGem.ToString());
        }
        csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
    }

    /// <summary>
    /// A basic attack: the attack stat (stat 0) raised by the owned costumes' attack buff, and by
    /// the critical damage (stat 3) at the critical chance (stat 2), both in percent.
    /// </summary>
    public void TryToAttack(Vector3 _position)
    {
        mCharBasicAttactCount = mCharBasicAttactCount + 1;
        csPlayerSecure.GetInstance().SetString("CharBasicAttactCount", mCharBasicAttactCount.ToString());

        BigInteger damage = new BigInteger(mCharacterStats[0]["statPoint"], 10) * (100 + csTabControllerCloth.instance.GetClothItemBuffInfo(1)) / 100;
        bool isCritical = UnityEngine.Random.Range(0, 100) < int.Parse(mCharacterStats[2]["statPoint"]);
        if (isCritical)
        {
            damage = damage * int.Parse(mCharacterStats[3]["statPoint"]) / 100;
        }
        HitCar(damage, isCritical, _position);
        csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
    }

    /// <summary>
    /// _index is 1-based; an unlearnt skill does nothing. The skill hits for skillAtt percent of
    /// the attack stat.
    /// </summary>
    public void TryToActionSkill(int _index)
    {
        if (mCharacterActiveSkillLevel[_index - 1] == 0)
        {
            return;
        }
        BigInteger damage = new BigInteger(mCharacterStats[0]["statPoint"], 10) * int.Parse(mCharacterActive[_index - 1]["skillAtt"]) / 100;
        HitCar(damage, false, Vector3.zero);
    }

    /// <summary>
    /// Shows the damage, and when the car breaks counts it and pays its reward in gold, raised by
    /// the gold stat (stat 1) and the owned costumes' gold buff, both in percent.
    /// </summary>
    private void HitCar(BigInteger _damage, bool _isCritical, Vector3 _position)
    {
        GameObject label = Instantiate(mDamageLabelPrefab, mDamageLabelPrefab.transform.parent);
        label.GetComponent<csDamageLabel>().mDamageText.text = csStringNumberConverter.ConvertStringToAlphabet(_damage, 2);
        label.GetComponent<csDamageLabel>().mIsCritical = _isCritical;
        label.transform.localPosition = _position;
        label.SetActive(true);

        BigInteger reward = csCarController.instance.mCarRewardPoint;
        if (csCarController.instance.TakeDamage(_damage))
        {
            mCharCarFinishCount = mCharCarFinishCount + 1;
            csPlayerSecure.GetInstance().SetString("CharCarFinishCount", mCharCarFinishCount.ToString());
            reward = reward * (100 + int.Parse(mCharacterStats[1]["statPoint"]) + csTabControllerCloth.instance.GetClothItemBuffInfo(2)) / 100;
            TryShowRewardLabelPoint(reward, 1);
            SetPoint(1, reward);
        }
    }

    /// <summary>
    /// Shows "+amount" with the gold icon for _type 1, the gem icon for 2.
    /// </summary>
    public void TryShowRewardLabelPoint(BigInteger _point, int _type)
    {
        GameObject label = Instantiate(mRewardLabelPrefab, mRewardLabelPrefab.transform.parent);
        label.GetComponent<csRewardLabel>().mRewardPointText.text = "+" + csStringNumberConverter.ConvertStringToAlphabet(_point, 2);
        label.GetComponent<csRewardLabel>().mIsGold = (_type == 1);
        label.SetActive(true);
    }
}
