/*
 * Runs one battle enemy: Init loads the unit's texture, has BattleBridgeManager generate a
 * SlammerComponent, copies HP, up to five recast actions with turn counters and the drop table
 * from EnemyData, and builds a hidden HP/recast info UI that AppearStage later shows. Each enemy
 * turn, ActionTurnElapsed counts the timers down and returns SlammerEnemyAction objects for due
 * slots, whose Action calls back into Attack. The isActive flag, set at the end of Init and
 * cleared by Dead, gates most turn, heal and damage calls; damage and heal amounts are only
 * forwarded to event subscribers, and DeadEffect rolls drops before raising deadHandler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Slammerの攻撃情報
/// </summary>
public class SlammerEnemyAction
{
    public SlammerEnemy Enemy;
    /// <summary>
    /// Which recast slot, 1 to 5, fired; passed through to Attack so the info UI animates that
    /// slot.
    /// </summary>
    public int RecastNo;
    public EnemyActionTypes ActionType;

    public SlammerEnemyAction(SlammerEnemy enemy, int recastNo, EnemyActionTypes actionType)
    {
        Enemy = enemy;
        RecastNo = recastNo;
        ActionType = actionType;
    }

    /// <summary>
    /// Delegates to Enemy.Attack, which has no yield, so its work runs as soon as this is called
    /// and the returned value is null.
    /// </summary>
    public IEnumerator Action()
    {
        return Enemy.Attack(ActionType, RecastNo);
    }
}

/// <summary>
/// Slammerが落とす可能性のあるドロップ品
/// </summary>
public class SlammerEnemyDrop
{
    public int UnitId;
    public float DropRate;

    public SlammerEnemyDrop(int unitId, float dropRate)
    {
        UnitId = unitId;
        DropRate = dropRate;
    }

    /// <summary>
    /// Unity's Random.value lies in 0 to 1 inclusive, so a zero rate is excluded up front; a rate
    /// of 0.25 succeeds for draws from 0 up to and including 0.25.
    /// </summary>
    public bool IsDrop()
    {
        if (DropRate == 0f) return false;
        var value = Random.value;
        if (value <= DropRate) return true;

        return false;
    }
}

/// <summary>
/// Slammer敵
/// </summary>
public class SlammerEnemy : MonoBehaviour
{
    public delegate void DamageHandler(int damage);
    public delegate void Deadhandler(SlammerEnemy enemy);
    public delegate void HealHandler(int heal);

    /// <summary>
    /// Raised from Damage when the generated component reports a hit; this class forwards the
    /// amount and does not subtract it from hp.
    /// </summary>
    public event DamageHandler damageHandler;
    /// <summary>
    /// Raised by DeadEffect after the drop roll, with this enemy as the argument.
    /// </summary>
    public event Deadhandler deadHandler;
    public event HealHandler healHandler;
    public event Deadhandler asphyxiaHandler;
    public GameObject Prefab_EnemyInfo;

    //HP表示物
    protected BattleEnemyInfo battleEnemyInfo;

    //Slammer
    protected SlammerComponent slammer;
    public SlammerComponent Slammer { get { return slammer; } }

    //生成完了フラグ
    protected bool generateCompleted = false;
    public bool GeneratCompleted { get { return generateCompleted; } }
    //最大HP
    protected int maxHp;
    //HP
    protected int hp;
    public int Hp { get { return hp; } }

    //死亡フラグ
    protected bool isDead = false;
    public bool IsDead { get { return isDead; } }

    //窒息フラグ
    protected bool isAsphyxia = false;
    public bool IsAsphyxia { get { return isAsphyxia; } }

    //ボスか
    protected bool isBoss = false;
    public bool IsBoss { get { return isBoss; } }

    /// <summary>
    /// 麻痺中か
    /// </summary>
    public bool IsParalysis
    {
        get
        {
            if (slammer)
            {
                return slammer.IsParalysis;
            }
            else
            {
                return false;
            }
        }
    }

    protected EnemyData enemyData;
    public EnemyData Data { get { return enemyData; } }

    /// <summary>
    /// Turns left before each slot fires; null means the slot has no action. Init seeds each from
    /// its action's Turn, and ActionTurnElapsed decrements and reloads them.
    /// </summary>
    protected int? recast1Count;
    protected int? recast2Count;
    protected int? recast3Count;
    protected int? recast4Count;
    protected int? recast5Count;

    /// <summary>
    /// Filled in order from EnemyData.ActionList; slots past the list's length stay null.
    /// </summary>
    protected EnemyAction recast1Action;
    protected EnemyAction recast2Action;
    protected EnemyAction recast3Action;
    protected EnemyAction recast4Action;
    protected EnemyAction recast5Action;

    //ドロップ品
    protected List<SlammerEnemyDrop> dropList = new List<SlammerEnemyDrop>();

    /// <summary>
    /// 実行中フラグ
    /// </summary>
    protected bool isActive = false;

    protected UnitCharacterData unit;

    /// <summary>
    /// Slammerを初期化
    /// </summary>
    /// <param name="data"></param>
    /// <param name="revive"></param>
    public IEnumerator Init(EnemyData data, bool revive = false)
    {
        // Cleared first so GeneratCompleted reads false during loading and stays false if data or
        // unit is missing.
        generateCompleted = false;
        enemyData = data;
        // These early exits leave isActive and the previous component untouched.
        if (enemyData == null)
        {
            yield break;
        }

        unit = DataManager.Instance.GetUnitCharacterDataOfId(enemyData.UnitID);
        if (unit == null)
        {
            yield break;
        }

        //生成
        var request = NLResourceManager.Instance.GetEnemyMaterialTexture(unit.CharacterParam.character_id);
        // Waits for the load; if request.Current is not a ResourceLoadTexture, the empty enemy
        // texture is used instead.
        yield return StartCoroutine(request);
        var response = request.Current as ResourceLoadTexture;
        Texture texture = null;
        if (response == null)
        {
            texture = NLResourceManager.Instance.EmptyEnemyTexture;
        }
        else
        {
            texture = response.LoadTexture;
        }

        // Subscribing Damage here is what routes hits on the component to this class's
        // damageHandler subscribers.
        slammer = BattleBridgeManager.Instance.GenerateSlammer(transform, enemyData, unit);
        slammer.damageHandler += Damage;
        slammer.SetMaterialTexture(texture);
        slammer.IsForcedHealDrop = enemyData.IsForcedHealDrop;
        // maxHp is fixed here and is the base that Heal multiplies by its ratio.
        hp = enemyData.Hp;
        maxHp = hp;
        isBoss = enemyData.IsBoss;

        recast1Action = enemyData.ActionList.Count > 0 ? enemyData.ActionList[0] : null;
        recast2Action = enemyData.ActionList.Count > 1 ? enemyData.ActionList[1] : null;
        recast3Action = enemyData.ActionList.Count > 2 ? enemyData.ActionList[2] : null;
        recast4Action = enemyData.ActionList.Count > 3 ? enemyData.ActionList[3] : null;
        recast5Action = enemyData.ActionList.Count > 4 ? enemyData.ActionList[4] : null;

        recast1Count = null;
        recast2Count = null;
        recast3Count = null;
        recast4Count = null;
        recast5Count = null;

        // Counters start at the full Turn value; with Turn 3 the slot fires on the third
        // ActionTurnElapsed call.
        if (recast1Action != null) recast1Count = recast1Action.Turn;
        if (recast2Action != null) recast2Count = recast2Action.Turn;
        if (recast3Action != null) recast3Count = recast3Action.Turn;
        if (recast4Action != null) recast4Count = recast4Action.Turn;
        if (recast5Action != null) recast5Count = recast5Action.Turn;

        dropList = new List<SlammerEnemyDrop>();
        // A revive gets an empty list, so a revived enemy drops nothing in DeadEffect.
        if (!revive)
        {
            foreach (var drop in enemyData.DropList)
            {
                dropList.Add(new SlammerEnemyDrop(drop.UnitID, drop.DropRate));
            }
        }

        //敵情報表示
        GameObject ui = Instantiate(Prefab_EnemyInfo) as GameObject;
        ui.transform.SetParent(BattleBridgeManager.Instance.Canvas_SlammerInfo);
        var rt = ui.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        var pos = slammer.transform.position;
        var uiPosition = new Vector3(pos.x, pos.y, pos.z);
        // Places the info UI at the component's screen point; Update repeats this every frame so
        // it follows the component.
        rt.position = BattleBridgeManager.Instance.WorldToScreenPoint(uiPosition, 8);
        battleEnemyInfo = ui.GetComponent<BattleEnemyInfo>();

        var infoSize = 1f;
        // SlammerSize 1 scales the info UI by 1.5, 2 by 2, and any other value keeps 1.
        if (data.SlammerSize == 1)
        {
            infoSize = 1.5f;
        }
        else if (data.SlammerSize == 2)
        {
            infoSize = 2;
        }
        battleEnemyInfo.Init(hp, recast1Count, recast2Count, recast3Count, recast4Count, recast5Count, infoSize);


        // Starts hidden until AppearStage; the flags come last so isActive turns true only once
        // the component and info UI both exist.
        HideSlammer();
        isDead = false;
        isAsphyxia = false;
        generateCompleted = true;
        isActive = true;
    }

    /// <summary>
    /// Calls OutOfSlammer before ShowSlammer on the component, then shows the info UI; does nothing
    /// while isActive is false.
    /// </summary>
    public IEnumerator AppearStage()
    {
        if (!isActive) yield break;
        if (slammer)
        {
            slammer.OutOfSlammer();
            slammer.ShowSlammer();
        }

        if (battleEnemyInfo)
        {
            battleEnemyInfo.Show();
        }
    }

    /// <summary>
    /// 睡眠中か
    /// </summary>
    /// <returns></returns>
    public bool IsSleep()
    {
        // Dead or asphyxiated enemies, and ones with no component, count as asleep.
        if (IsDead || IsAsphyxia)
        {
            return true;
        }

        if (slammer)
        {
            return slammer.IsSleep;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 非表示にします
    /// </summary>
    public void HideSlammer()
    {
        if (slammer)
        {
            slammer.HideSlammer();
        }

        if (battleEnemyInfo)
        {
            battleEnemyInfo.Hide();
        }
    }

    /// <summary>
    /// 麻痺による麻痺移動を行います
    /// </summary>
    public void ParalysisMove()
    {
        if (!isActive) return;

        if (slammer)
        {
            // Passes a fixed 0.9 to the component's paralysis move.
            slammer.ParalysisMove(0.9f);
        }
    }

    /// <summary>
    /// ターン終わりダメージ処理
    /// </summary>
    /// <returns></returns>
    public IEnumerator DamageOverTurn()
    {
        if (!isActive) yield break;
        if (slammer)
        {
            yield return StartCoroutine(slammer.DamageOverTurn());
        }
    }

    /// <summary>
    /// ターンスキップ
    /// </summary>
    public void TurnElapsed()
    {
        if (!isActive) return;
        if (slammer)
        {
            slammer.TurnElapsed();
        }
    }

    /// <summary>
    /// 攻撃ターンスキップ
    /// </summary>
    public List<SlammerEnemyAction> ActionTurnElapsed()
    {
        // An inactive or stunned enemy returns an empty list, and a stunned turn leaves every
        // counter unchanged.
        var list = new List<SlammerEnemyAction>();

        if (!isActive) return list;

        if (slammer.IsStun) return list;

        // Each non-null counter drops by one, and the info UI receives the decremented values,
        // including zero or below, before any reload.
        if (recast1Count != null)
        {
            recast1Count--;
        }
        if (recast2Count != null)
        {
            recast2Count--;
        }
        if (recast3Count != null)
        {
            recast3Count--;
        }
        if (recast4Count != null)
        {
            recast4Count--;
        }
        if (recast5Count != null)
        {
            recast5Count--;
        }

        if (battleEnemyInfo)
        {
            battleEnemyInfo.SetRecast(recast1Count, recast2Count, recast3Count, recast4Count, recast5Count);
        }

        //攻撃実行
        if (recast1Action != null)
        {
            if (recast1Count != null && recast1Count <= 0)
            {
                recast1Count = recast1Action.Turn;
                list.Add(new SlammerEnemyAction(this, 1, recast1Action.ActionType));
            }
        }

        if (recast2Action != null)
        {
            if (recast2Count != null && recast2Count <= 0)
            {
                recast2Count = recast2Action.Turn;
                list.Add(new SlammerEnemyAction(this, 2, recast2Action.ActionType));
            }
        }

        if (recast3Action != null)
        {
            if (recast3Count != null && recast3Count <= 0)
            {
                recast3Count = recast3Action.Turn;
                list.Add(new SlammerEnemyAction(this, 3, recast3Action.ActionType));
            }
        }

        if (recast4Action != null)
        {
            if (recast4Count != null && recast4Count <= 0)
            {
                recast4Count = recast4Action.Turn;
                list.Add(new SlammerEnemyAction(this, 4, recast4Action.ActionType));
            }
        }

        if (recast5Action != null)
        {
            if (recast5Count != null && recast5Count <= 0)
            {
                recast5Count = recast5Action.Turn;
                list.Add(new SlammerEnemyAction(this, 5, recast5Action.ActionType));
            }
        }

        return list;
    }

    /// <summary>
    /// 状態をもとに戻す
    /// </summary>
    public void ResetCondition()
    {
        if (slammer)
        {
            slammer.ResetCondition();
        }
    }

    /// <summary>
    /// 攻撃
    /// </summary>
    /// <param name="actionType"></param>
    /// <param name="recastNo"></param>
    public IEnumerator Attack(EnemyActionTypes actionType, int recastNo)
    {
        // Resets the component's obverse state and plays the slot's attack on the info UI
        // immediately, since there is no yield; the null return gives callers nothing to iterate.
        slammer.ResetObverse();

        //攻撃演出
        if (battleEnemyInfo)
        {
            battleEnemyInfo.Attack(recastNo);
        }

        return null;
    }

    /// <summary>
    /// Plays the slot's attack on the info UI without touching the component.
    /// </summary>
    public void AttackRecast(int recastNo)
    {
        if (battleEnemyInfo)
        {
            battleEnemyInfo.Attack(recastNo);
        }
    }

    /// <summary>
    /// Passes the slot's current counter, already reloaded by ActionTurnElapsed, to the info UI;
    /// numbers outside 1 to 5 do nothing.
    /// </summary>
    public void FinishAttackRecast(int recastNo)
    {
        if (battleEnemyInfo)
        {
            switch (recastNo)
            {
                case 1:
                    battleEnemyInfo.FinishAttack(recastNo, recast1Count);
                    break;
                case 2:
                    battleEnemyInfo.FinishAttack(recastNo, recast2Count);
                    break;
                case 3:
                    battleEnemyInfo.FinishAttack(recastNo, recast3Count);
                    break;
                case 4:
                    battleEnemyInfo.FinishAttack(recastNo, recast4Count);
                    break;
                case 5:
                    battleEnemyInfo.FinishAttack(recastNo, recast5Count);
                    break;
            }
        }
    }

    /// <summary>
    /// Redraws all five counters on the info UI from their current values.
    /// </summary>
    public void ResetRecast()
    {
        if (battleEnemyInfo)
        {
            battleEnemyInfo.SetRecast(recast1Count, recast2Count, recast3Count, recast4Count, recast5Count);
        }
    }

    /// <summary>
    /// 破壊
    /// </summary>
    public void SlammerDestroy()
    {
        // Dead runs first so isActive is cleared and the info UI destroyed before the component
        // and this GameObject go; deadHandler is not raised on this path, and the listed
        // subscriptions are dropped.
        Dead();

        if (slammer)
        {
            slammer.SlammerDestroy();
        }
        slammer = null;
        damageHandler = null;
        deadHandler = null;
        asphyxiaHandler = null;
        Destroy(gameObject);
    }

    public void HealFixedValue(int heal)
    {
        if (!isActive) return;
        if (healHandler != null)
        {
            healHandler(heal);
        }
    }

    public void Heal(float healRatio)
    {
        if (!isActive) return;
        // The cast truncates toward zero: maxHp 150 at ratio 0.1 gives 15, while maxHp 5 at 0.1
        // gives 0. The amount only goes to healHandler; hp is not changed here.
        var heal = (int)(maxHp * healRatio);
        if (healHandler != null)
        {
            healHandler(heal);
        }
    }

    /// <summary>
    /// Handler for the component's damage event wired in Init; hits arriving while inactive,
    /// including after death, are dropped.
    /// </summary>
    private void Damage(int damage)
    {
        if (!isActive) return;
        if (damageHandler != null)
        {
            damageHandler(damage);
        }
    }

    /// <summary>
    /// Waits one second, spawns the death effect one unit above the component, then rolls drops in
    /// list order; the first success stops the roll, so at most one unit drops, and with two 0.5
    /// entries the second has a 0.25 chance.
    /// </summary>
    IEnumerator DeadEffect()
    {
        yield return new WaitForSeconds(1.0f);
        NLParticleManager.Instance.GenerateDeadEffect(new Vector3(slammer.transform.position.x, slammer.transform.position.y + 1.0f, slammer.transform.position.z));

        //ドロップ抽選
        foreach (var drop in dropList)
        {
            if (drop.DropRate <= 0f) continue;
            var value = Random.value;
            if (value < drop.DropRate)
            {
                BattleBridgeManager.Instance.DropUnit(drop.UnitId, slammer.transform.position);
                break;
            }
        }

        // Dead comes after the roll, which still reads the component's position; deadHandler is
        // told last.
        Dead();
        if (deadHandler != null)
        {
            deadHandler(this);
        }
    }

    /// <summary>
    /// 死亡処理
    /// </summary>
    void Dead()
    {
        // Clearing isActive stops Update and the turn, heal and damage methods; nulling
        // battleEnemyInfo after DestroyInfo makes later checks skip it.
        isActive = false;
        isDead = true;
        if (battleEnemyInfo)
        {
            battleEnemyInfo.DestroyInfo();
        }
        if (slammer)
        {
            slammer.Dead();
        }
        battleEnemyInfo = null;
    }

    /// <summary>
    /// Each frame keeps the info UI at the component's screen point, using the same second argument
    /// 8 that Init passes.
    /// </summary>
    void Update()
    {
        if (!isActive)
        {
            return;
        }

        if (battleEnemyInfo && slammer)
        {
            var trnasform = slammer.transform;
            var pos = trnasform.position;
            var uiPosition = new Vector3(pos.x, pos.y, pos.z);
            battleEnemyInfo.SetPosition(BattleBridgeManager.Instance.WorldToScreenPoint(uiPosition, 8));
        }
    }
}
