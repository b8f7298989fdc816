/*
 * Parses one battle's setup from a JSON dictionary into nested objects. BattleData holds a battle
 * number, coin slammer drop rates and a list of EnemyData. Each EnemyData holds stats, a position,
 * an EnemyAction list, a DropUnit list and special effect IDs. Every DeserializeResponse returns
 * false at the first missing or unparseable required value. Each parent hands one dictionary per
 * array element to a fresh child and stops the loop at the first child that fails. EnemyData and
 * BattleData also have tutorial setters that fill fields directly, without JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One possible drop: a unit ID with its drop rate, both read from an element of an enemy's
/// "drop_units" array.
/// </summary>
[Serializable]
public class DropUnit
{
    protected int unitID;
    protected float dropRate;

    //==============================================================================
    // プロパティ
    //==============================================================================
    public DropUnit() { }

    /// <summary>
    /// ユニットID
    /// </summary>
    public int UnitID { get { return unitID; } }

    /// <summary>
    /// ドロップレート
    /// </summary>
    public float DropRate { get { return dropRate; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public virtual bool DeserializeResponse(Dictionary<string, object> dic)
    {
        if (dic == null)
        {
            return false;
        }

        // Both "unit_id" and "rate" are required, and a failed "rate" leaves unitID already set.
        if (!JsonConverter.TryParseInt(dic, "unit_id", out unitID))
        {
            return false;
        }

        // The rate text goes through float.TryParse, which uses the current culture's number
        // format.
        if (!JsonConverter.TryParseFloat(dic, "rate", out dropRate))
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// One enemy action and the turn it belongs to, filled either through the two-argument constructor
/// or from an element of an enemy's "actions" array.
/// </summary>
[Serializable]
public class EnemyAction
{
    protected EnemyActionTypes actionType;
    protected int turn;

    //==============================================================================
    // プロパティ
    //==============================================================================
    public EnemyAction(EnemyActionTypes action, int turn)
    {
        this.actionType = action;
        this.turn = turn;
    }

    public EnemyAction() { }

    public EnemyActionTypes ActionType { get { return actionType; } }
    public int Turn { get { return turn; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public virtual bool DeserializeResponse(Dictionary<string, object> dic)
    {
        if (dic == null)
        {
            return false;
        }

        int type;
        if (!JsonConverter.TryParseInt(dic, "type", out type))
        {
            return false;
        }
        // NLEnumUtility maps the integer to an EnemyActionTypes value before "turn" is read, so a
        // missing "turn" still leaves the new type stored.
        actionType = NLEnumUtility.GetEnemyActionType(type);

        if (!JsonConverter.TryParseInt(dic, "turn", out turn))
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// One enemy's spawn position, stats, actions, drops and special effect IDs. DeserializeResponse
/// replaces each list with a new one instead of appending, so parsing twice does not duplicate
/// entries.
/// </summary>
[Serializable]
public class EnemyData
{
    protected int unitID;
    protected float positionX;
    protected float positionY;
    protected int slammerSize;
    protected float angularDrag;
    protected int hp;
    protected int attack;
    protected int healCount;
    protected bool isBoss;
    protected string bossName;
    protected bool isForcedHealDrop;    // チュートリアルの要素
    protected List<EnemyAction> actionList = new List<EnemyAction>();
    protected List<DropUnit> dropList = new List<DropUnit>();
    protected List<int> specialIdList = new List<int>();

    //==============================================================================
    // プロパティ
    //==============================================================================
    public EnemyData() { }

    /// <summary>
    /// ユニットID
    /// </summary>
    public int UnitID { get { return unitID; } }

    /// <summary>
    /// 初期位置ポジションX
    /// </summary>
    public float PositionX { get { return positionX; } }

    /// <summary>
    /// 初期位置ポジションY
    /// </summary>
    public float PositionY { get { return positionY; } }

    /// <summary>
    /// スラマーサイズ
    /// </summary>
    public int SlammerSize { get { return slammerSize; } }

    /// <summary>
    /// 回転抵抗値
    /// </summary>
    public float AngularDrag { get { return angularDrag; } }

    /// <summary>
    /// HP
    /// </summary>
    public int Hp { get { return hp; } }

    /// <summary>
    /// ATK
    /// </summary>
    public int Attack { get { return attack; } }

    /// <summary>
    /// 回復までのターン数
    /// </summary>
    public int HealCount { get { return healCount; } }

    /// <summary>
    /// 敵の行動リスト
    /// </summary>
    public List<EnemyAction> ActionList { get { return actionList; } }

    /// <summary>
    /// ドロップスラマーリスト
    /// </summary>
    public List<DropUnit> DropList { get { return dropList; } }

    /// <summary>
    /// ボスチェックフラグ
    /// </summary>
    public bool IsBoss { get { return isBoss; } }

    /// <summary>
    /// ボス表示名
    /// </summary>
    public string BossName { get { return bossName; } }

    /// <summary>
    /// 特殊効果リスト
    /// </summary>
    public List<int> SpecialIdList { get { return specialIdList; } }

    /// <summary>
    /// チュートリアルで回復スラマーを確定でドロップ
    /// </summary>
    public bool IsForcedHealDrop { get { return isForcedHealDrop; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// チュートリアルで使用するデータを設定
    /// </summary>
    /// <param name="unitId"></param>
    /// <param name="hpValue"></param>
    /// <param name="atkValue"></param>
    /// <param name="actions"></param>
    /// <param name="boss"></param>
    public void SetTutorialEnemyData(int unitId, int hpValue, int atkValue, List<EnemyAction> actions, bool boss = false)
    {
        // This overload sets only the ID, stats, actions and boss flag. Position, slammer size,
        // heal count, drops, special IDs and the forced-heal flag keep their current values, which
        // are 0, false or empty lists on a fresh object. The actions list is stored by reference,
        // not copied.
        unitID = unitId;
        hp = hpValue;
        attack = atkValue;
        actionList = actions;
        isBoss = boss;
        bossName = string.Empty;
    }

    /// <summary>
    /// チュートリアルで使用するデータを設定
    /// </summary>
    /// <param name="unitId"></param>
    /// <param name="pos"></param>
    /// <param name="hpValue"></param>
    /// <param name="atkValue"></param>
    /// <param name="healCnt"></param>
    /// <param name="actions"></param>
    public void SetTutorialEnemyData(int unitId, UnityEngine.Vector2 pos, int hpValue, int atkValue, int healCnt, List<EnemyAction> actions)
    {
        // Unlike the other overload, this one sets position and heal count, forces isBoss to false
        // and turns on isForcedHealDrop. Slammer size, drops and special IDs keep their current
        // values.
        unitID = unitId;
        positionX = pos.x;
        positionY = pos.y;
        hp = hpValue;
        attack = atkValue;
        healCount = healCnt;
        actionList = actions;
        isBoss = false;
        bossName = string.Empty;
        isForcedHealDrop = true;
    }

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public virtual bool DeserializeResponse(Dictionary<string, object> dic)
    {
        if (dic == null)
        {
            return false;
        }

        if (!JsonConverter.TryParseInt(dic, "unit_id", out unitID))
        {
            return false;
        }

        // "position" is required and must be a dictionary holding both "x" and "y".
        if (dic.ContainsKey("position"))
        {
            Dictionary<string, object> pos = dic["position"] as Dictionary<string, object>;
            if (pos != null)
            {
                // A failed "x" returns before "y" is read, so positionY keeps its earlier value.
                if (!JsonConverter.TryParseFloat(pos, "x", out positionX))
                {
                    return false;
                }

                if (!JsonConverter.TryParseFloat(pos, "y", out positionY))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        // Size is the only optional numeric key: a missing or non-integer "size" gives 1 instead
        // of failing the parse.
        if (!JsonConverter.TryParseInt(dic, "size", out slammerSize))
        {
            slammerSize = 1;
        }

        // "hp", "atk" and "heal_count" are required integers. A failure sets that field to 0 and
        // returns false.
        if (!JsonConverter.TryParseInt(dic, "hp", out hp))
        {
            return false;
        }

        if (!JsonConverter.TryParseInt(dic, "atk", out attack))
        {
            return false;
        }

        if (!JsonConverter.TryParseInt(dic, "heal_count", out healCount))
        {
            return false;
        }

        bool isSuccess = true;

        // "actions" must be present, but a value that is not an array is accepted as an empty
        // action list. A failed action ends the method and leaves the actions parsed before it in
        // the list.
        actionList = new List<EnemyAction>();
        if (dic.ContainsKey("actions"))
        {
            IList actions = dic["actions"] as IList;
            if (actions != null)
            {
                foreach (var action in actions)
                {
                    EnemyAction act = new EnemyAction();
                    if (act.DeserializeResponse(action as Dictionary<string, object>))
                    {
                        actionList.Add(act);
                    }
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
        }
        else
        {
            isSuccess = false;
        }

        if (!isSuccess)
        {
            return false;
        }

        // Same rule as for actions: "drop_units" is required, and a value that is not an array
        // gives an empty list.
        dropList = new List<DropUnit>();
        if (dic.ContainsKey("drop_units"))
        {
            IList drops = dic["drop_units"] as IList;
            if (drops != null)
            {
                foreach (var drop in drops)
                {
                    DropUnit dropUnit = new DropUnit();
                    if (dropUnit.DeserializeResponse(drop as Dictionary<string, object>))
                    {
                        dropList.Add(dropUnit);
                    }
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
        }
        else
        {
            isSuccess = false;
        }

        if (!isSuccess)
        {
            return false;
        }

        // "is_boss" is true only for the integer 1.
        if (!JsonConverter.TryParseBool(dic, "is_boss", out isBoss))
        {
            return false;
        }

        // "boss_name" is required even for enemies that are not bosses.
        if (!JsonConverter.TryParseString(dic, "boss_name", out bossName))
        {
            return false;
        }

        // spcialIdList
        specialIdList = new List<int>();
        // "special_ids" is optional. Each element is converted with ToString and int.TryParse, so
        // 4 and "4" both give 4, while 4.5 or "x" ends the parse with false.
        if (dic.ContainsKey("special_ids"))
        {
            IList specials = dic["special_ids"] as IList;
            if (specials != null)
            {
                int specialId;
                foreach (var special in specials)
                {
                    if (int.TryParse(special.ToString(), out specialId))
                    {
                        specialIdList.Add(specialId);
                    }
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
        }

        // isSuccess can only be false here through the special ID loop, since every earlier
        // failure has already returned.
        if (!isSuccess)
        {
            return false;
        }

        return true;
    }
}
/// <summary>
/// One battle: its number, the coin slammer drop rates and the enemies that appear.
/// </summary>
[Serializable]
public class BattleData
{
    protected int battleNo;
    protected List<CoinSlammerDropRate> slammerDropRateList = new List<CoinSlammerDropRate>();
    protected List<EnemyData> enemyList = new List<EnemyData>();

    //==============================================================================
    // プロパティ
    //==============================================================================
    public BattleData() { }

    /// <summary>
    /// バトル番号
    /// </summary>
    public int BattleNo { get { return battleNo; } }

    /// <summary>
    /// コインスラマードロップ率リスト
    /// </summary>
    public List<CoinSlammerDropRate> SlamemrDropRateList { get { return slammerDropRateList; } }

    /// <summary>
    /// 敵データリスト
    /// </summary>
    public List<EnemyData> EnemyList { get { return enemyList; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// チュートリアルで使用するデータを設定
    /// </summary>
    /// <param name="no"></param>
    /// <param name="enemyData"></param>
    public void SetBattleData(int no, List<EnemyData> enemyData)
    {
        // Only the number and the enemies are set, and the list is kept by reference. The drop
        // rate list keeps its current contents.
        battleNo = no;
        enemyList = enemyData;
    }

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public virtual bool DeserializeResponse(Dictionary<string, object> dic)
    {
        if (dic == null)
        {
            return false;
        }

        // battle_no
        if (!JsonConverter.TryParseInt(dic, "battle_no", out battleNo))
        {
            return false;
        }

        bool isSuccess = true;
        // types
        slammerDropRateList = new List<CoinSlammerDropRate>();
        // Unlike the enemy-level lists, "types" must be both present and an array; either miss
        // ends the parse.
        if (dic.ContainsKey("types"))
        {
            IList slammerTypes = dic["types"] as IList;
            if (slammerTypes != null)
            {
                foreach (var slammerTypeValue in slammerTypes)
                {
                    Dictionary<string, object> slammerType = slammerTypeValue as Dictionary<string, object>;
                    if (slammerType != null)
                    {
                        CoinSlammerTypes drawType = CoinSlammerTypes.Unknown;
                        int id;
                        if (!JsonConverter.TryParseInt(slammerType, "id", out id))
                        {
                            isSuccess = false;
                            break;
                        }
                        // An "id" that maps to CoinSlammerTypes.Unknown is rejected, as is an
                        // element that is not a dictionary or lacks a numeric "rate".
                        drawType = NLEnumUtility.GetCoinSlammerType(id);
                        if (drawType == CoinSlammerTypes.Unknown)
                        {
                            isSuccess = false;
                            break;
                        }

                        float rate = 0;
                        if (!JsonConverter.TryParseFloat(slammerType, "rate", out rate))
                        {
                            isSuccess = false;
                            break;
                        }

                        // Each valid element adds one entry. For example, an element with id 2 and
                        // rate 0.5 adds whatever type 2 maps to, with rate 0.5.
                        slammerDropRateList.Add(new CoinSlammerDropRate(drawType, rate));
                    }
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
            else
            {
                isSuccess = false;
            }
        }
        else
        {
            isSuccess = false;
        }

        // Returning here leaves enemyList holding whatever it held before this call, since it is
        // only replaced below.
        if (!isSuccess)
        {
            return isSuccess;
        }

        // units
        enemyList = new List<EnemyData>();
        // "units" follows the same rule as "types": a missing key or a value that is not an array
        // fails. A failed enemy ends the loop, and the enemies parsed before it stay in the list.
        if (dic.ContainsKey("units"))
        {
            IList units = dic["units"] as IList;
            if (units != null)
            {
                foreach (var unitValue in units)
                {
                    EnemyData enemy = new EnemyData();
                    if (enemy.DeserializeResponse(unitValue as Dictionary<string, object>))
                    {
                        enemyList.Add(enemy);
                    }
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
            else
            {
                isSuccess = false;
            }
        }
        else
        {
            isSuccess = false;
        }

        return isSuccess;
    }
}
