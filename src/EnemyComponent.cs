/*
 * Holds one battle enemy's state: HP, a scripted action rotation, poison and paralysis, counters,
 * shield, buff and debuff lists and drops. It also drives the enemy's view and its attack
 * coroutines. Init must run first: it fills everything from the EnemyData and UnitCharacterData
 * and sets isActive, and most mutating methods return early while isActive is false. Damage lowers
 * hp and raises asphyxiaHandler at zero, after which the Dead coroutine plays the exit, rolls one
 * drop and marks the enemy dead. During a turn, Damage and SkillDamage record which players hit a
 * countering enemy; the AttackCounter-style methods drain those records, and TurnElapsed counts
 * statuses down and clears whatever records remain. Adding a buff cancels matching debuffs and the
 * reverse, so the same kind never sits in both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The view controller is optional throughout: every call to it is guarded, so the logic still runs
/// without one, but CenterPosition then falls back to the origin for effects.
/// </summary>
public class EnemyComponent : MonoBehaviour
{
    // 「敵」情報
    [SerializeField]
    private EnemyViewController viewController = null;

    /// <summary>
    /// Optional floating-damage display. Init positions it, and SkillDamage is the only place that
    /// shows numbers through it.
    /// </summary>
    [SerializeField]
    private BattleDamageLogoController damageLogoController = null;

    /// <summary>
    /// Signature of asphyxiaHandler, which receives the enemy whose hp reached zero.
    /// </summary>
    public delegate void Deadhandler(EnemyComponent enemy);

    /// <summary>
    /// 死亡したときのハンドラ
    /// </summary>
    public event Deadhandler asphyxiaHandler;

    // 「敵」が生成中か
    protected bool isActive = false;

    public bool IsActive
    {
        get { return isActive; }
    }

    // 「敵」の生成が完了したか
    protected bool generateCompleted = false;

    /// <summary>
    /// Becomes true only at the end of a successful Init. A call with null enemy or unit data
    /// leaves it false.
    /// </summary>
    public bool GeneratCompleted
    {
        get { return generateCompleted; }
    }

    // ENEMYNO
    protected int enemyNo = 0;

    public int EnemyNo
    {
        get { return enemyNo; }
    }

    // 現在HP
    protected int maxHp = 0;
    /// <summary>
    /// Init sets maxHp from EnemyData.Hp and starts hp equal to it. Damage and both heal methods
    /// keep hp within 0..maxHp.
    /// </summary>
    protected int hp = 0;

    public int HP
    {
        get { return hp; }
    }

    /// <summary>
    /// Fraction of HP left, rounded to three decimals. For example, hp 1 of maxHp 3 gives 0.333.
    /// </summary>
    public float HpRatio
    {
        get
        {
            // Before a successful Init maxHp is 0, so the ratio is 0 instead of a division by
            // zero.
            if (maxHp <= 0) return 0f;
            return (float)System.Math.Round((double)hp / (double)maxHp, 3);
        }
    }

    // 敵図鑑データ
    protected EnemyData enemyData;

    public EnemyData Data
    {
        get { return enemyData; }
    }

    /// <summary>
    /// 入れ替わりボスかどうか
    /// </summary>
    protected bool isBoss;

    public bool IsBoss
    {
        get { return isBoss; }
    }

    // 「敵」が倒れたか
    protected bool isDead = false;

    public bool IsDead
    {
        get { return isDead; }
    }

    // 0HPフラグ
    protected bool isAsphyxia = false;

    public bool IsAsphyxia
    {
        get { return isAsphyxia; }
    }

    // 足元位置
    public Vector3 CenterPosition
    {
        get
        {
            // Without a view, effects and drops that use this position spawn at Vector3.zero.
            if (viewController)
                return viewController.CenterPosition;
            return Vector3.zero;
        }
    }

    /// <summary>
    /// 敵のタイプID
    /// </summary>
    public int EnemyTypeCode
    {
        get
        {
            // Returns -1 before Init supplies unit data. EnemyAttribute does the same, so
            // attribute matches against -1 callers are possible.
            if (unitData == null) return -1;
            return unitData.TypeParam.type_id;
        }
    }

    /// <summary>
    /// 敵の属性
    /// </summary>
    public int EnemyAttribute
    {
        get
        {
            if (unitData == null) return -1;
            return unitData.CharacterParam.attribute;
        }
    }

    // 孫氏者の弱点属性
    protected int weakAttribute = -99;

    /// <summary>
    /// Holds -99 until Init asks BattleBridgeManager for the weakness of the unit's attribute.
    /// StrongAttribute works the same way.
    /// </summary>
    public int WeakAttribute
    {
        get { return weakAttribute; }
    }

    // 孫氏者の強点属性
    protected int strongAttribute = -99;

    public int StrongAttribute
    {
        get { return strongAttribute; }
    }

    /// <summary>
    /// バフリスト
    /// </summary>
    protected List<SlammerStatus> buffList = new List<SlammerStatus>();

    /// <summary>
    /// Exposes the internal list itself, not a copy, so changes made through it bypass the offset
    /// and view-update logic in AddBuff.
    /// </summary>
    public IList<SlammerStatus> BuffList
    {
        get { return buffList; }
    }

    /// <summary>
    /// デバフリスト
    /// </summary>
    protected List<SlammerStatus> deBuffList = new List<SlammerStatus>();

    public IList<SlammerStatus> DeBuffList
    {
        get { return deBuffList; }
    }

    /// <summary>
    /// 毒ターン
    /// </summary>
    protected int poisonTurn = 0;

    /// <summary>
    /// 毒ターンを取得
    /// </summary>
    public int PoisonTurn
    {
        get { return poisonTurn; }
    }

    /// <summary>
    /// A status is active while its turn count is above zero. TurnElapsed lowers the count by one
    /// per turn, so a 3-turn poison lasts three TurnElapsed calls.
    /// </summary>
    public bool IsPoison
    {
        get { return poisonTurn > 0; }
    }

    /// <summary>
    /// 毒レベル
    /// </summary>
    protected PoisonTypes poisonLevel = PoisonTypes.Level1;

    /// <summary>
    /// 毒レベルを取得
    /// </summary>
    public PoisonTypes PoisonLevel
    {
        get { return poisonLevel; }
    }

    /// <summary>
    /// 麻痺ターン
    /// </summary>
    protected int paralysisTurn = 0;

    public int ParalysisTurn
    {
        get { return paralysisTurn; }
    }

    public bool IsParalysis
    {
        get { return paralysisTurn > 0; }
    }

    /// <summary>
    /// Remaining turns of the normal counter. Counter raises it, TurnElapsed lowers it, and
    /// ResetCounter zeroes it.
    /// </summary>
    protected int counterTurn = 0;

    public int CounterTurn
    {
        get { return counterTurn; }
    }

    public bool IsCounter
    {
        get { return counterTurn > 0; }
    }

    /// <summary>
    /// Set when a skill hits during an active counter. It is cleared by SkillAttackCounter,
    /// TurnElapsed or ResetCounter.
    /// </summary>
    protected bool isSkillAttackCounter = false;

    public bool IsSkillAttackCounter
    {
        get { return isSkillAttackCounter; }
    }

    protected bool isAttackCounter = false;

    public bool IsAttackCounter
    {
        get { return isAttackCounter; }
    }

    /// <summary>
    /// Player numbers that hit with a normal attack while the counter was active. Each number
    /// appears at most once, because Damage checks Contains before adding.
    /// </summary>
    protected List<int> attackCounterPlayerList = new List<int>();

    protected List<int> skillCounterPlayerList = new List<int>();

    /// <summary>
    /// Holds at most one entry per CounterType, because AddSpecialCounter replaces or keeps an
    /// existing entry of the same type. Entries drop out in TurnElapsed once they are no longer
    /// Effective.
    /// </summary>
    protected List<EnemySpecialCounter> specialCounterList = new List<EnemySpecialCounter>();

    public bool IsSpecialCounter
    {
        get { return specialCounterList.Count > 0; }
    }

    protected bool isSkillAttackSpecialCounter = false;

    public bool IsSkillAttackSpecialCounter
    {
        get { return isSkillAttackSpecialCounter; }
    }

    protected bool isAttackSpecialCounter = false;

    public bool IsAttackSpecialCounter
    {
        get { return isAttackSpecialCounter; }
    }

    protected List<int> attackSpecialCounterPlayerList = new List<int>();

    protected List<int> skillSpecialCounterPlayerList = new List<int>();

    /// <summary>
    /// Shield points that absorb damage in DamageShield. Shield adds to them, and ResetShield or
    /// ResetAllBuff zero them.
    /// </summary>
    protected int shieldValue = 0;

    public bool IsShield
    {
        get { return shieldValue > 0; }
    }

    public int ShieldValue
    {
        get { return shieldValue; }
    }

    protected UnitCharacterData unitData;

    /// <summary>
    /// Actions whose Turn is 0 in the enemy data. PreAction returns them unchanged on every call.
    /// </summary>
    protected List<EnemyActionTypes> preActionList = new List<EnemyActionTypes>();

    /// <summary>
    /// Actions with a nonzero Turn, kept in data order and cycled through by actionIndex in
    /// ActionTurnElapsed.
    /// </summary>
    protected List<BattleEnemyAction> actionList = new List<BattleEnemyAction>();

    protected int actionIndex = 0;

    /// <summary>
    /// Drop candidates in data order. Dead spawns only the first one whose IsDrop check passes.
    /// </summary>
    protected List<BattleEnemyDrop> dropList = new List<BattleEnemyDrop>();

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(int no, EnemyData enemy, UnitCharacterData unit, Vector2 anchoredPosition, Sprite characterSprite, Sprite gaugeSprite, Color attributeColor)
    {
        // The flags drop first, so an Init that bails out on null data leaves the enemy inactive
        // and not completed.
        isActive = false;

        generateCompleted = false;

        // データセット
        this.enemyNo = no;

        this.enemyData = enemy;

        // キャラクターデータ
        this.unitData = unit;

        // On this early return, enemyNo, enemyData and unitData are already overwritten, but hp,
        // the lists and the view keep whatever values they had before.
        if (this.enemyData == null || this.unitData == null)
            return;

        // 弱点属性 & 強点属性
        this.weakAttribute = Singleton<BattleBridgeManager>.Instance.GetWeakAttribute(this.unitData.CharacterParam.attribute);
        // Both lookups use the unit's own attribute. They stay valid only as long as unitData is
        // not replaced.
        this.strongAttribute = Singleton<BattleBridgeManager>.Instance.GetStrongAttribute(this.unitData.CharacterParam.attribute);

        this.hp = this.enemyData.Hp;
        this.maxHp = this.hp;
        this.isBoss = this.enemyData.IsBoss;

        actionList.Clear();
        preActionList.Clear();
        actionIndex = 0;

        // Splits the data's actions by turn. For example, (A,0),(B,2),(C,3) gives preActionList
        // [A] and a rotation of [B with 2, C with 3].
        foreach (EnemyAction action in this.enemyData.ActionList)
        {
            if (action.Turn == 0)
            {
                preActionList.Add(action.ActionType);
            }
            else
            {
                actionList.Add(new BattleEnemyAction(action.ActionType, action.Turn));
            }
        }

        // The starting recast count shown on the gauge comes from the first rotation action, or 0
        // when there are no rotation actions.
        int recastCount = 0;
        if (actionList.Count > actionIndex)
            recastCount = actionList[actionIndex].RecastCount;

        // ドロップリスト
        dropList.Clear();
        foreach (DropUnit drop in enemyData.DropList)
        {
            dropList.Add(new BattleEnemyDrop(drop.UnitID, drop.DropRate));
        }

        // The damage display is placed at the view's center when there is a view, and otherwise
        // directly at the anchored position.
        if (viewController)
        {
            viewController.Clean();
            // The view is cleaned before it is initialized, so a reused component does not keep
            // the previous enemy's visuals.
            viewController.Init(enemyNo, anchoredPosition, characterSprite, gaugeSprite, maxHp, recastCount, attributeColor);
            if (damageLogoController)
                damageLogoController.SetPosition(viewController.CenterPosition);
        }
        else
        {
            if (damageLogoController)
                damageLogoController.SetPosition(anchoredPosition);
        }

        // 非表示
        Hide();

        // リセット
        this.isDead = false;
        this.isAsphyxia = false;
        // These resets run after the view is initialized, so each UpdateStatus call refreshes the
        // new view. ResetAllBuff also clears counters and the shield.
        ResetStatus();
        ResetAllBuff();
        ResetAllDeBuff();

        this.generateCompleted = true;

        // isActive is set last, so none of the guarded methods act on a half-initialized enemy.
        this.isActive = true;
    }

    /// <summary>
    /// クリーン
    /// </summary>
    public void Clean()
    {
        // Clean only deactivates the enemy and clears its view. hp, the lists and the statuses
        // stay until the next Init.
        isActive = false;

        if (viewController)
        {
            viewController.Clean();
        }
    }

    /// <summary>
    /// バトル開始時の登場演出
    /// </summary>
    /// <returns></returns>
    public IEnumerator AppearStage()
    {
        // An enemy that never completed Init stays hidden.
        if (!isActive) yield break;

        if (viewController)
        {
            viewController.Show();
        }
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public void Hide()
    {
        if (viewController)
        {
            viewController.Hide();
        }
    }

    /// <summary>
    /// ゲーム中のみ、ステージ移動時に敵を削除
    /// </summary>
    public void DeleteEnemy()
    {
        // Unlike Dead, this plays no exit animation, rolls no drop and raises no handler. It just
        // hides the enemy and marks it dead at once.
        Hide();
        isActive = false;

        isDead = true;
    }

    /// <summary>
    /// ターン経過
    /// </summary>
    public void TurnElapsed()
    {
        // Inactive enemies do not count down, so their statuses stay frozen.
        if (!isActive) return;

        // ステータスのターン進行
        if (IsPoison)
        {
            poisonTurn--;
        }

        if (IsParalysis)
        {
            paralysisTurn--;
        }

        if (IsCounter)
        {
            counterTurn--;
        }

        // Each status first advances its own countdown. RemoveBuff then drops the entries that are
        // no longer Effective and refreshes the view only if something was removed.
        foreach (SlammerStatus status in buffList)
        {
            status.TurnElapsed();
        }
        RemoveBuff();

        foreach (SlammerStatus status in deBuffList)
        {
            status.TurnElapsed();
        }
        RemoveDebuff();

        foreach (EnemySpecialCounter enemySpecialCounter in specialCounterList)
        {
            enemySpecialCounter.TurnElapsed();
        }
        // Special counters expire the same way, but no view update is tied to their removal here.
        // The UpdateStatus call below covers it.
        specialCounterList.RemoveAll(x => !x.Effective);

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }

        // The per-turn hit records are wiped here. Any attacker not already drained through
        // AttackCounter or the other drain methods before this call gets no counter.
        this.isAttackCounter = false;
        this.isSkillAttackCounter = false;

        this.attackCounterPlayerList.Clear();
        this.skillCounterPlayerList.Clear();

        this.isAttackSpecialCounter = false;
        this.isSkillAttackSpecialCounter = false;

        this.attackSpecialCounterPlayerList.Clear();
        this.skillSpecialCounterPlayerList.Clear();
    }

    /// <summary>
    /// ターン状態異常ダメージ
    /// </summary>
    public IEnumerator DamageOverTurn()
    {
        // Runs once per turn. Only poison deals damage here, and the coroutine waits 1 second only
        // when poison fired.
        if (!isActive) yield break;

        // 毒ダメージ
        if (IsPoison)
        {
            float hpRatio = 0f;
            // Level1 takes 2%, Level2 3% and Level3 5% of maxHp. Any other level leaves the ratio
            // at 0, which the minimum below turns into 1 damage.
            switch (poisonLevel)
            {
                case PoisonTypes.Level1:
                    hpRatio = 0.02f;
                    break;

                case PoisonTypes.Level2:
                    hpRatio = 0.03f;
                    break;

                case PoisonTypes.Level3:
                    hpRatio = 0.05f;
                    break;
            }

            Singleton<NLParticleManager>.Instance.GeneratePoisonEffect(CenterPosition);

            Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_poison", false);

            // The product is truncated. With maxHp 1234 at Level2, 37.02 becomes 37; with maxHp 30
            // at Level1, 0.6 becomes 0 and is raised to 1.
            int damage = (int)(maxHp * hpRatio);
            if (damage <= 0)
                damage = 1;
            // Poison goes straight to Damage, so shields and counters do not apply, and it can
            // raise asphyxiaHandler.
            Damage(damage);

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 行動前アクションリストの取得
    /// </summary>
    public List<EnemyActionTypes> PreAction()
    {
        // 生成中でなければ行動しない
        if (!isActive) return new List<EnemyActionTypes>();

        // Returns the stored list itself, so the pre-actions are the same every turn and a
        // caller's changes would persist.
        return preActionList;
    }

    /// <summary>
    /// 行動経過
    /// </summary>
    /// <returns>まだ行動してない場合はNone、行動した場合は行動タイプを返す</returns>
    public EnemyActionTypes ActionTurnElapsed()
    {
        // Returns None when the current rotation action is not ready yet, and the ready action's
        // type when it is.
        EnemyActionTypes retAction = EnemyActionTypes.None;

        // 生成中でなければ行動しない
        if (!isActive) return retAction;

        // アクションがない場合は行動しない
        if (actionList.Count == 0) return retAction;

        int recastCount = 0;

        if (actionList.Count > actionIndex)
        {
            // Example with rotation [B, C]: when B reports ready, B is returned and actionIndex
            // moves to 1. When C is ready later, the index reaches 2 and wraps back to 0.
            if (actionList[actionIndex].IsActionTurnElapsed())
            {
                retAction = actionList[actionIndex].ActionType;
                // Right after an action fires, the gauge shows 0. FinishActionTurn later shows the
                // next action's count.
                recastCount = 0;
                actionIndex++;

                if (actionList.Count <= actionIndex)
                {
                    actionIndex = 0;
                }
            }
            else
            {
                recastCount = actionList[actionIndex].RecastCount;
            }
        }
        else
        {
            // The index is past the end here. The Count == 0 guard above makes index 0 valid, so
            // the first action's count is shown.
            actionIndex = 0;

            recastCount = actionList[actionIndex].RecastCount;
        }

        if (viewController)
        {
            viewController.SetRecastCount(recastCount);
        }

        return retAction;
    }

    /// <summary>
    /// 行動ターン終了処理
    /// </summary>
    public void FinishActionTurn()
    {
        // 生成中でなければ行動しない
        if (!isActive) return;

        // 行動カウンタ表示
        if (viewController && actionList.Count > actionIndex)
        {
            // Shows the recast count of the action now at actionIndex, which may be the next
            // action in the rotation after ActionTurnElapsed advanced it.
            viewController.SetRecastCount(actionList[actionIndex].RecastCount);
        }
    }

    /// <summary>
    /// 最速追加
    /// </summary>
    public void AddRecast(int count)
    {
        // 生成中でなければ行動しない
        if (!isActive) return;

        // 死んでいたら
        if (isDead) return;

        // アクションがない場合は行動しない
        if (actionList.Count == 0) return;

        // Only the current rotation action is changed. How the count moves depends on
        // BattleEnemyAction.AddRecastCount.
        if (actionList.Count > actionIndex)
        {
            actionList[actionIndex].AddRecastCount(count);

            if (viewController)
            {
                viewController.SetRecastCount(actionList[actionIndex].RecastCount);
            }
        }
    }

    /// <summary>
    /// HP回復（固定値）
    /// </summary>
    /// <param name="heal">回復</param>
    public void HealFixedValue(int heal)
    {
        // 生成中でなければhp変化しない
        if (!isActive) return;

        // Once hp has reached zero, no heal restores it.
        if (isAsphyxia) return;

        // Clamped at maxHp. For example, hp 90 of 100 healed by 25 ends at 100.
        hp += heal;
        if (hp > maxHp)
            hp = maxHp;

        if (viewController)
        {
            viewController.SetHp(hp);
        }
    }

    /// <summary>
    /// HP回復（HP割合の定数倍）
    /// </summary>
    /// <param name="healRatio">回復割合</param>
    public void Heal(float healRatio)
    {
        // 生成中でなければhp変化しない
        if (!isActive) return;

        if (isAsphyxia) return;

        // The ratio scales maxHp and the result is truncated. For example, 0.25 of 1000 heals 250,
        // and 0.001 of 500 heals 0.
        int heal = (int)(maxHp * healRatio);

        hp += heal;
        if (hp > maxHp)
            hp = maxHp;

        if (viewController)
        {
            viewController.SetHp(hp);
        }
    }

    /// <summary>
    /// ダメージ
    /// </summary>
    /// <param name="damage">ダメージ</param>
    public void Damage(int damage)
    {
        // 生成中でなければhp変化しない
        if (!isActive) return;

        // Applies no shield; callers use DamageShield beforehand for that. hp is floored at 0.
        hp -= damage;
        if (hp < 0)
            hp = 0;

        if (viewController)
        {
            // Only the pending value is set here. FinishDamage later starts the HP animation
            // toward hp.
            viewController.SetPreHp(hp);
        }

        // The handler fires on every call that leaves hp at zero, including hits after the first,
        // as long as the enemy is still active.
        if (hp <= 0)
        {
            isAsphyxia = true;
            if (asphyxiaHandler != null)
                asphyxiaHandler(this);
        }
    }

    /// <summary>
    /// ダメージ
    /// </summary>
    /// <param name="damageInfo">ダメージ情報</param>
    /// <param name="playerNo">プレイヤーNO</param>
    public void Damage(AttackDamageInfo damageInfo, int playerNo)
    {
        // 生成中でなければhp変化しない
        if (!isActive) return;
        if (damageInfo == null) return;

        // カウンター処理
        if (IsCounter && !damageInfo.IsCounter)
        {
            isAttackCounter = true;
            if (!attackCounterPlayerList.Contains(playerNo))
                attackCounterPlayerList.Add(playerNo);
        }

        if (IsSpecialCounter && !damageInfo.IsCounter)
        {
            isAttackSpecialCounter = true;
            if (!attackSpecialCounterPlayerList.Contains(playerNo))
                attackSpecialCounterPlayerList.Add(playerNo);
        }

        // A normal attack shows no damage display here and is not blocked by SkillDamageInvalid.
        Damage(damageInfo.Damage);
    }

    /// <summary>
    /// スキルダメージ
    /// </summary>
    /// <param name="damageInfo">ダメージ情報</param>
    /// <param name="playerNo">プレイヤーNO</param>
    public void SkillDamage(AttackDamageInfo damageInfo, int playerNo)
    {
        // 生成中でなければhp変化しない
        if (!isActive) return;
        if (damageInfo == null) return;

        // ダメージ表示
        if (damageLogoController)
        {
            // The damage display is shown before the invalidation check, so its number still
            // appears when a skill is nullified.
            damageLogoController.Damage(damageInfo);
        }

        // Counter records are taken before the invalidation check, so a nullified skill still
        // triggers counters. Counter damage skips both the records and the invalidation and always
        // applies.
        if (!damageInfo.IsCounter)
        {
            // カウンター処理
            if (IsCounter)
            {
                isSkillAttackCounter = true;
                if (!skillCounterPlayerList.Contains(playerNo))
                    skillCounterPlayerList.Add(playerNo);
            }

            if (IsSpecialCounter)
            {
                isSkillAttackSpecialCounter = true;
                if (!skillSpecialCounterPlayerList.Contains(playerNo))
                    skillSpecialCounterPlayerList.Add(playerNo);
            }

            // スキル回避チェック
            if (IsSkillDamageInvalid())
            {
                // スキル回避していたら、ダメージ無効
                return;
            }
        }

        // ダメージ処理
        Damage(damageInfo.Damage);
    }

    /// <summary>
    /// Reads the view's finish flag before requesting the HP animation toward the current hp, so
    /// the result reflects the state before this call. It returns false without a view.
    /// </summary>
    public bool FinishDamage()
    {
        bool finish = false;
        if (viewController)
        {
            finish = viewController.IsFinishDamage;

            viewController.SetHpAnimation(hp);
        }
        return finish;
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public IEnumerator Dead()
    {
        // The 0.83-second wait for the exit animation happens only when a view exists.
        if (viewController)
        {
            // 消滅演出
            viewController.EscapeAnimation();

            yield return new WaitForSeconds(0.83f);
        }

        Hide();

        // ドロップチェック
        foreach (BattleEnemyDrop enemyDrop in dropList)
        {
            if (enemyDrop.IsDrop())
            {
                yield return StartCoroutine(Singleton<BattleBridgeManager>.Instance.DropUnit(enemyDrop.UnitId, CenterPosition));
                break;
            }
        }

        // The enemy counts as dead only after the drop coroutine finishes.
        isActive = false;
        isDead = true;
    }

    /// <summary>
    /// 攻撃属性が一致しているか
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public bool IsMatchAttackAttribute(int attr)
    {
        // Before Init provides unit data, this matches only an argument of -1.
        return (this.EnemyAttribute == attr);
    }

    /// <summary>
    /// スキルダメージ無効かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsSkillDamageInvalid()
    {
        // Skill invalidation and debuff invalidation live in the buff list, while BuffInvalid
        // below is looked up in the debuff list.
        return buffList.Exists(x => x.StatusType == SlammerStatusTypes.SkillDamageInvalid);
    }


    /// <summary>
    /// デバフが無効化されるか
    /// </summary>
    public bool IsDeBuffInvalid()
    {
        return buffList.Exists(x => x.StatusType == SlammerStatusTypes.DebuffInvalid);
    }

    /// <summary>
    /// バフが無効化されるか
    /// </summary>
    public bool IsBuffInvalid()
    {
        return deBuffList.Exists(x => x.StatusType == SlammerStatusTypes.BuffInvalid);
    }

    /// <summary>
    /// 全BUFF派生ステータスリセット
    /// </summary>
    public void ResetAllBuff()
    {
        // Counters, special counters and the shield count as buff-derived. They are cleared
        // without their own view updates, and one refresh follows.
        ResetCounter(false);
        ResetSpecialCounter(false);
        ResetShield(false);

        buffList.Clear();

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 全DEBUFF派生ステータスリセット
    /// </summary>
    public void ResetAllDeBuff()
    {
        deBuffList.Clear();

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
    }

    /// <summary>
    /// BUFF派生ステータスリセット
    /// </summary>
    public void ResetBuff(SlammerStatusTypes statusType)
    {
        // The view refreshes only when at least one entry of the type was removed.
        int removeCount = buffList.RemoveAll(x => x.StatusType == statusType);
        if (removeCount > 0)
        {
            if (viewController)
            {
                viewController.UpdateStatus(this);
            }
        }
    }


    /// <summary>
    /// BUFF派生ステータス追加
    /// BUFF品が無効な場合も追加
    /// （直接BUFFを追加してはいけない場合のみ）
    /// </summary>
    public void AddBuffForce(SlammerStatusTypes statusType, float value, int turn)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // Passing true skips the IsBuffInvalid gate, so this buff is added even while buffs are
        // blocked.
        AddBuff(new SlammerStatus(statusType, value, turn), true);
    }


    /// <summary>
    /// BUFF派生ステータス追加
    /// </summary>
    public void AddBuff(SlammerStatusTypes statusType, float value, int turn)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        AddBuff(new SlammerStatus(statusType, value, turn), false);
    }

    /// <summary>
    /// BUFF派生ステータス追加（属性攻撃力UP）
    /// </summary>
    public void AddBuffAttackAtrribute(float value, int turn, int attr)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // 指定されてた属性、もしくは全体攻撃力UP
        if (this.EnemyAttribute == attr || attr == -1)
        {
            AddBuff(new SlammerStatus(SlammerStatusTypes.AttackAttribute, value, turn, this.EnemyAttribute), false);
        }
    }

    /// <summary>
    /// BUFF派生ステータス追加（属性防御力UP）
    /// </summary>
    public void AddBuffDefenceAtrribute(float value, int turn, int attr)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // 指定されてた属性、もしくは全体防御力UP
        if (attr != -1)
        {
            AddBuff(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, attr), false);
        }
        else
        {
            List<SlammerStatus> buffs = new List<SlammerStatus>();
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 0));
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 1));
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 2));
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 3));
            AddBuff(buffs, false);
        }
    }

    /// <summary>
    /// BUFF派生ステータス追加（リキャストヒール）
    /// </summary>
    public void AddBuffCountHealing(int count, int turn)
    {
        // ターン、カウントが0以下
        if (count <= 0 || turn <= 0) return;

        // 吸収量が大きいか、ターンが同じでリセット期間が長い場合のみ上書き
        // それ以外は特殊効果の上書きしない

        SlammerStatus currentCountHeal = buffList.Find(x => x.StatusType == SlammerStatusTypes.CountHealing);
        if (currentCountHeal != null)
        {
            // An existing recast heal is replaced only by a smaller count, or by an equal count
            // with an equal or longer duration. Otherwise the call is ignored. The old entry is
            // removed once the new one has been added.
            if (currentCountHeal.CorrectionCount > count
                || (currentCountHeal.CorrectionCount == count && currentCountHeal.EffectiveTurn <= turn))
            {
                SlammerStatus newCountHeal = new SlammerStatus(SlammerStatusTypes.CountHealing, count, turn);
                AddBuff(newCountHeal, false);
                // AddBuff can refuse the new entry, for example while BuffInvalid is present, so
                // the old heal is removed only if the new one really entered the list.
                if (buffList.Contains(newCountHeal))
                {
                    buffList.Remove(currentCountHeal);
                    if (viewController)
                    {
                        viewController.UpdateStatus(this);
                    }
                }
            }
        }
        else
        {
            AddBuff(new SlammerStatus(SlammerStatusTypes.CountHealing, count, turn), false);
        }
    }

    /// <summary>
    /// BUFF派生ステータス追加
    /// </summary>
    private void AddBuff(SlammerStatus buff, bool disableInvalid = false)
    {
        // 無効化されている場合は通さない
        if (IsBuffInvalid() && !disableInvalid) return;

        // Buffs of the same type are not merged and can stack in the list. Only the opposing
        // debuffs are removed first, via OffSetDeBuff.
        if (buff != null && buff.Effective)
        {
            Singleton<NLParticleManager>.Instance.GenerateBuffStatusUpEffect(CenterPosition);
            OffSetDeBuff(buff);
            buffList.Add(buff);

            if (viewController)
            {
                viewController.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// BUFF派生ステータス追加
    /// </summary>
    private void AddBuff(List<SlammerStatus> buffs, bool disableInvalid = false)
    {
        // 無効化されている場合は通さない
        if (IsBuffInvalid() && !disableInvalid) return;

        if (buffs == null) return;

        // In this list version the up effect plays once, before any entry is checked, and the view
        // refreshes even if no entry was Effective.
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusUpEffect(CenterPosition);

        foreach (SlammerStatus buff in buffs)
        {
            if (buff.Effective)
            {
                OffSetDeBuff(buff);
                buffList.Add(buff);
            }
        }

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
    }


    /// <summary>
    /// BUFF派生ステータスのターン経過
    /// </summary>
    private void RemoveBuff()
    {
        // Removes every entry whose Effective is false after its countdown and refreshes the view
        // only when something changed.
        int removeCount = buffList.RemoveAll(x => !x.Effective);

        if (removeCount > 0)
        {
            if (viewController)
            {
                viewController.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// 派生ステータス相殺処理
    /// </summary>
    private void OffSetBuff(SlammerStatus deBuff)
    {
        if (deBuff != null)
        {
            // Attribute-tagged types cancel only a buff with the same tag. For example, a
            // DefenceAttribute debuff tagged 1 removes the DefenceAttribute buff tagged 1 and
            // leaves tags 0, 2 and 3.
            if (deBuff.StatusType == SlammerStatusTypes.AttackAttribute
                || deBuff.StatusType == SlammerStatusTypes.DefenceAttribute)
            {
                buffList.RemoveAll(x => x.StatusType == deBuff.StatusType
                                            && x.AttackAttribute == deBuff.AttackAttribute);
            }
            else
            {
                // Other types remove every buff of that type, however many were stacked.
                buffList.RemoveAll(x => x.StatusType == deBuff.StatusType);
            }
        }
    }

    /// <summary>
    /// DEBUFF派生ステータス追加
    /// DEBUFF品が無効な場合も追加
    /// （直接DEBUFFを追加してはいけない場合のみ）
    /// </summary>
    public void AddDebuffForce(SlammerStatusTypes statusType, float value, int turn)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // Passing true skips the IsDeBuffInvalid gate, so the debuff is applied even under
        // DebuffInvalid.
        AddDebuff(new SlammerStatus(statusType, value, turn), true);
    }

    /// <summary>
    /// DEBUFF派生ステータス追加
    /// </summary>
    public void AddDebuff(SlammerStatusTypes statusType, float value, int turn)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // Only a zero value is rejected; negative values reach AddDebuff.
        AddDebuff(new SlammerStatus(statusType, value, turn), false);
    }

    /// <summary>
    /// DEBUFF派生ステータス追加（属性攻撃力DOWN）
    /// </summary>
    public void AddDebuffAttackAtrribute(float value, int turn, int attr)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // 指定された属性、もしくは全体攻撃力DOWN
        if (this.EnemyAttribute == attr || attr == -1)
        {
            // The debuff is always tagged with the enemy's own attribute and is added only for a
            // matching attr or for -1.
            AddDebuff(new SlammerStatus(SlammerStatusTypes.AttackAttribute, value, turn, this.EnemyAttribute), false);
        }
    }

    /// <summary>
    /// DEBUFF派生ステータス追加（属性防御力DOWN）
    /// </summary>
    public void AddDebuffDefenceAtrribute(float value, int turn, int attr)
    {
        // ターン、値が0以下
        if (turn <= 0 || value == 0) return;

        // 指定された属性、もしくは全体防御力DOWN
        if (attr != -1)
        {
            // With -1, four DefenceAttribute debuffs tagged 0 to 3 are added in one call.
            // Otherwise a single debuff with the given tag is added.
            AddDebuff(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, attr), false);
        }
        else
        {
            List<SlammerStatus> debuffs = new List<SlammerStatus>();
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 0));
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 1));
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 2));
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 3));
            AddDebuff(debuffs, false);
        }
    }


    /// <summary>
    /// DEBUFF派生ステータス追加
    /// </summary>
    private void AddDebuff(SlammerStatus debuff, bool disableInvalid = false)
    {
        // 無効化されている場合は通さない
        if (IsDeBuffInvalid() && !disableInvalid) return;

        // Opposing buffs are cancelled before the debuff is stored, so a buff and a debuff of the
        // same kind never coexist.
        if (debuff != null && debuff.Effective)
        {
            Singleton<NLParticleManager>.Instance.GenerateBuffStatusDownEffect(CenterPosition);
            OffSetBuff(debuff);
            deBuffList.Add(debuff);

            if (viewController)
            {
                viewController.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// DEBUFF派生ステータス追加
    /// </summary>
    private void AddDebuff(List<SlammerStatus> debuffs, bool disableInvalid = false)
    {
        // 無効化されている場合は通さない
        if (IsDeBuffInvalid() && !disableInvalid) return;

        if (debuffs == null) return;

        // The down effect plays once per call, before the entries are checked.
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusDownEffect(CenterPosition);

        foreach (SlammerStatus debuff in debuffs)
        {
            if (debuff.Effective)
            {
                OffSetBuff(debuff);
                deBuffList.Add(debuff);
            }
        }

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
    }


    /// <summary>
    /// DEBUFF派生ステータスのターン経過
    /// </summary>
    private void RemoveDebuff()
    {
        // Removes every expired debuff after TurnElapsed and refreshes the view only when
        // something changed.
        int removeCount = deBuffList.RemoveAll(x => !x.Effective);

        if (removeCount > 0)
        {
            if (viewController)
            {
                viewController.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// 派生ステータス相殺処理
    /// </summary>
    private void OffSetDeBuff(SlammerStatus buff)
    {
        // This mirrors OffSetBuff: an incoming buff clears debuffs of its type, and for attribute
        // types only those with the same tag.
        if (buff != null)
        {
            if (buff.StatusType == SlammerStatusTypes.AttackAttribute
                || buff.StatusType == SlammerStatusTypes.DefenceAttribute)
            {
                deBuffList.RemoveAll(x => x.StatusType == buff.StatusType
                                            && x.AttackAttribute == buff.AttackAttribute);
            }
            else
            {
                deBuffList.RemoveAll(x => x.StatusType == buff.StatusType);
            }
        }
    }

    /// <summary>
    /// リキャストヒール吸収値取得
    /// </summary>
    public int GetCountHealingValue()
    {
        // Uses the first CountHealing buff found and returns 0 when there is none.
        SlammerStatus countHealing = buffList.Find(x => x.StatusType == SlammerStatusTypes.CountHealing);
        if (countHealing != null)
        {
            return countHealing.CorrectionCount;
        }

        return 0;
    }


    /// <summary>
    /// 状態異常のリセット
    /// </summary>
    public void ResetStatus()
    {
        // Only poison and paralysis are cleared. poisonLevel keeps its last value, and the counter
        // is untouched.
        poisonTurn = 0;
        paralysisTurn = 0;

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 毒
    /// </summary>
    public bool Poison(PoisonTypes poisonType, int turn)
    {
        // A weaker poison never replaces an active one, and an equal level needs more turns. For
        // example, with Level2 active for 3 turns, Level1 fails, Level2 with 3 fails, Level2 with
        // 4 succeeds and Level3 with 1 succeeds.
        if (IsPoison && poisonType < PoisonLevel) return false;

        if (IsPoison && poisonType == PoisonLevel && turn <= PoisonTurn) return false;

        // Unlike the damage and heal methods, this is not gated by isActive.
        if (turn <= 0) return false;

        poisonLevel = poisonType;
        poisonTurn = turn;
        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
        return true;
    }

    /// <summary>
    /// 麻痺
    /// </summary>
    public bool Paralysis(int turn)
    {
        // Only a longer paralysis replaces an active one. For example, with 2 turns left, 2 fails
        // and 3 succeeds.
        if (IsParalysis && turn <= ParalysisTurn) return false;

        if (turn <= 0) return false;

        paralysisTurn = turn;
        if (viewController)
        {
            viewController.UpdateStatus(this);
        }
        return true;
    }

    /// <summary>
    /// カウンター
    /// </summary>
    public bool Counter(int turn)
    {
        // Blocked by a BuffInvalid debuff, and an active counter is replaced only by a longer one.
        if (IsBuffInvalid()) return false;

        if (IsCounter && turn <= CounterTurn) return false;

        if (turn <= 0) return false;

        counterTurn = turn;
        if (viewController)
        {
            viewController.UpdateStatus(this);
        }

        // The counter effect plays only when the counter was actually applied.
        Singleton<NLParticleManager>.Instance.GenerateBuffCounterEffect(CenterPosition);
        return true;
    }

    /// <summary>
    /// カウンター状態を解除
    /// </summary>
    public void ResetCounter(bool updateStatus = true)
    {
        // Clears the pending counter targets as well as the turns, so nothing recorded earlier can
        // still fire.
        this.isAttackCounter = false;
        this.isSkillAttackCounter = false;

        this.attackCounterPlayerList.Clear();
        this.skillCounterPlayerList.Clear();

        this.counterTurn = 0;

        if (viewController && updateStatus)
        {
            viewController.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 通常カウンター攻撃対象リスト取得
    /// </summary>
    public List<int> AttackCounter()
    {
        // Drains the recorded targets into a new list and resets the flag. A second call in the
        // same turn returns an empty list.
        List<int> playerNoList = new List<int>();

        if (!IsAttackCounter)
        {
            attackCounterPlayerList.Clear();
            return playerNoList;
        }

        playerNoList.AddRange(attackCounterPlayerList);
        isAttackCounter = false;
        attackCounterPlayerList.Clear();
        return playerNoList;
    }

    /// <summary>
    /// スキルカウンター攻撃対象リスト取得
    /// </summary>
    public List<int> SkillAttackCounter()
    {
        // Works like AttackCounter but for skill hits. Targets are only recorded while the counter
        // is active.
        List<int> playerNoList = new List<int>();

        if (!IsSkillAttackCounter)
        {
            skillCounterPlayerList.Clear();
            return playerNoList;
        }

        playerNoList.AddRange(skillCounterPlayerList);
        isSkillAttackCounter = false;
        skillCounterPlayerList.Clear();
        return playerNoList;
    }

    /// <summary>
    /// 特殊カウンター（通常攻撃）
    /// </summary>
    /// <returns></returns>
    public List<int> AttackSpecialCounter()
    {
        // Drains the normal-attack special-counter targets and clears them, so each list is handed
        // out once.
        List<int> playerNoList = new List<int>();

        if (!IsAttackSpecialCounter)
        {
            attackSpecialCounterPlayerList.Clear();
            return playerNoList;
        }

        playerNoList.AddRange(attackSpecialCounterPlayerList);
        isAttackSpecialCounter = false;
        attackSpecialCounterPlayerList.Clear();
        return playerNoList;
    }

    /// <summary>
    /// 特殊カウンター（スキル攻撃）
    /// </summary>
    public List<int> SkillAttackSpecialCounter()
    {
        // Drains the skill special-counter targets and clears them after they are copied out.
        List<int> playerNoList = new List<int>();

        if (!IsSkillAttackSpecialCounter)
        {
            skillSpecialCounterPlayerList.Clear();
            return playerNoList;
        }

        playerNoList.AddRange(skillSpecialCounterPlayerList);
        isSkillAttackSpecialCounter = false;
        skillSpecialCounterPlayerList.Clear();
        return playerNoList;
    }

    /// <summary>
    /// 特殊カウンター攻撃対象リスト取得
    /// </summary>
    public List<EnemySpecialCounter> GetSpecialCounter()
    {
        // Returns a copy, so the caller cannot change which counters are stored.
        return new List<EnemySpecialCounter>(specialCounterList);
    }

    /// <summary>
    /// 特殊カウンター（同属性カウンター等）
    /// </summary>
    /// <param name="counter"></param>
    /// <returns></returns>
    public bool AddSpecialCounter(EnemySpecialCounter counter)
    {
        if (IsBuffInvalid()) return false;
        if (counter == null || !counter.Effective) return false;

        // Keeps one counter per type: an existing one is replaced only by a strictly longer
        // EffectiveTurn. Otherwise it stays, but the method still refreshes, plays the effect and
        // returns true.
        EnemySpecialCounter findSameCounter = specialCounterList.Find(x => x.CounterType == counter.CounterType);
        if (findSameCounter == null)
        {
            specialCounterList.Add(counter);
        }
        else if (findSameCounter.EffectiveTurn < counter.EffectiveTurn)
        {
            specialCounterList.Remove(findSameCounter);
            specialCounterList.Add(counter);
        }

        if (viewController)
        {
            viewController.UpdateStatus(this);
        }

        Singleton<NLParticleManager>.Instance.GenerateBuffCounterEffect(CenterPosition);
        return true;
    }

    /// <summary>
    /// 特殊カウンター状態を解除
    /// </summary>
    public void ResetSpecialCounter(bool updateStatus = true)
    {
        // Removes every special counter together with its recorded targets, so IsSpecialCounter
        // becomes false.
        this.isAttackSpecialCounter = false;
        this.isSkillAttackSpecialCounter = false;
        this.specialCounterList.Clear();
        this.attackSpecialCounterPlayerList.Clear();
        this.skillSpecialCounterPlayerList.Clear();

        if (viewController && updateStatus)
        {
            viewController.UpdateStatus(this);
        }
    }

    /// <summary>
    /// シールド状態を追加
    /// </summary>
    public bool Shield(int value)
    {
        // Shield points stack additively with no turn limit here. For example, Shield(30) twice
        // gives 60.
        if (IsBuffInvalid()) return false;

        if (value <= 0) return false;

        this.shieldValue += value;
        if (viewController)
        {
            viewController.UpdateStatus(this);
        }

        Singleton<NLParticleManager>.Instance.GenerateBuffShieldEffect(CenterPosition);
        return true;
    }

    /// <summary>
    /// シールド状態を解除
    /// </summary>
    public void ResetShield(bool updateStatus = true)
    {
        this.shieldValue = 0;
        if (viewController && updateStatus)
        {
            viewController.UpdateStatus(this);
        }
    }

    /// <summary>
    /// ダメージ計算：シールドダメージ
    /// </summary>
    public int DamageShield(int damage)
    {
        // With a 50-point shield, 30 damage returns 0 and leaves 20, while 80 damage returns 30
        // and empties it. HP is not touched here, so the caller must pass the result on to Damage.
        int adjustDamage = damage;
        if (IsShield)
        {
            if (damage <= shieldValue)
            {
                adjustDamage = 0;
                shieldValue -= damage;
            }
            else
            {
                adjustDamage = damage - shieldValue;
                shieldValue = 0;
            }

            // 下がったらUpdateStatus
            if (!IsShield)
            {
                if (viewController)
                {
                    viewController.UpdateStatus(this);
                }
            }
        }

        return adjustDamage;
    }

    /// <summary>
    /// 攻撃処理
    /// </summary>
    public IEnumerator AttackDamageAction(List<EnemyAttackDamageInfo> targets, float attackInterval = 0.15f)
    {
        // Targets are processed in list order, and entries without a target or damage info are
        // skipped.
        if (targets == null) yield break;

        // The start effect and the attack animation play once, before the first valid target.
        // Skipped entries do not use up this opening.
        bool isFirst = true;
        foreach (EnemyAttackDamageInfo targetInfo in targets)
        {
            SlammerPlayer target = targetInfo.Target;
            AttackDamageInfo damageInfo = targetInfo.DamageInfo;

            // ターゲット、攻撃情報なかったら行かない
            if (target == null || damageInfo == null) continue;

            // はじめの一体目
            if (isFirst)
            {
                isFirst = false;

                // 攻撃開始エフェクト
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackStartEffect(CenterPosition, damageInfo.AttackerAttribute);
                yield return new WaitForSeconds(0.5f);

                // アニメーション
                if (viewController)
                {
                    viewController.AttackAnimation();
                    yield return new WaitForSeconds(0.1f);
                }
            }

            // Each target gets its own projectile effect, an optional wait, a sound and a camera
            // shake before the damage lands.
            Singleton<NLParticleManager>.Instance.GenerateEnemyAttackEffect(CenterPosition, target.DamagePosition, damageInfo.AttackerAttribute);
            if (attackInterval > 0f)
                yield return new WaitForSeconds(attackInterval);

            // SE
            Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_dmg", false);
            Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.03f, 0.03f);
            // Passes this enemy's number to the player's damage handler.
            target.Damage(damageInfo, EnemyNo, true);
        }
    }


    /// <summary>
    /// 状態異常攻撃処理
    /// </summary>
    public IEnumerator StatusAttackDamageAction(List<EnemyStatusAttackDamageInfo> targets, float attackInterval = 0.15f)
    {
        // The coroutine's last yielded value is the bool hit result, which a caller can read from
        // Current after it finishes. With a null list, false is yielded at once.
        bool isHit = false;

        if (targets == null)
        {
            yield return isHit;
            yield break;
        }

        bool isFirst = true;
        foreach (EnemyStatusAttackDamageInfo targetInfo in targets)
        {
            SlammerPlayer target = targetInfo.Target;
            StatusAttackDamageInfo statusAttackInfo = targetInfo.DamageInfo;

            // ターゲット、攻撃情報なかったら行かない
            if (target == null || statusAttackInfo == null) continue;

            // はじめの一体目
            if (isFirst)
            {
                isFirst = false;

                // 攻撃開始エフェクト
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackStartEffect(CenterPosition, EnemyAttribute);
                yield return new WaitForSeconds(0.5f);

                // アニメーション
                if (viewController)
                {
                    viewController.AttackAnimation();
                    yield return new WaitForSeconds(0.1f);
                }
            }

            if (statusAttackInfo.DamageInfo != null)
            {
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackEffect(CenterPosition, target.DamagePosition, statusAttackInfo.DamageInfo.AttackerAttribute);
                if (attackInterval > 0f)
                    yield return new WaitForSeconds(attackInterval);

                // SE
                Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_dmg", false);
                Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.03f, 0.03f);
                target.Damage(statusAttackInfo.DamageInfo, EnemyNo, true);
            }

            // isHit is set as soon as a check passes, even if the target rejects the ailment. Each
            // ailment is checked independently, so one target can receive several.
            if (statusAttackInfo.CheckPoison())
            {
                isHit = true;
                if (target.Poison(statusAttackInfo.PoisonType, statusAttackInfo.PoisonTurn))
                {
                    Singleton<NLParticleManager>.Instance.GeneratePoisonEffect(target.CenterPosition);
                    yield return new WaitForSeconds(1f);
                }
            }

            if (statusAttackInfo.CheckParalysis())
            {
                isHit = true;
                if (target.Paralysis(statusAttackInfo.ParalysisTurn))
                {
                    Singleton<NLParticleManager>.Instance.GenerateParalysisEffect(target.CenterPosition);
                    yield return new WaitForSeconds(1f);
                }
            }

            if (statusAttackInfo.CheckSkillSealed())
            {
                isHit = true;
                if (target.SkillSealed(statusAttackInfo.SkillSealedTurn))
                {
                    Singleton<NLParticleManager>.Instance.GenerateSkillSealedEffect(target.CenterPosition);
                    yield return new WaitForSeconds(1f);
                }
            }

            if (statusAttackInfo.CheckSkillCountUp())
            {
                isHit = true;
                // A skill count increase has no acceptance result, effect or wait.
                target.AddSkillCount(statusAttackInfo.UpCount);
            }

            if (statusAttackInfo.CheckZombie())
            {
                isHit = true;
                if (target.Zombie(statusAttackInfo.ZombieTurn))
                {
                    Singleton<NLParticleManager>.Instance.GenerateHealReverseEffect(target.CenterPosition);
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }

        yield return isHit;
    }

    /// <summary>
    /// 状態異常攻撃処理 各一度のみ当たり判定
    /// </summary>
    public IEnumerator StatusAttackDamageActionOnlyFirstHit(List<EnemyStatusAttackDamageInfo> targets, float attackInterval = 0.15f)
    {
        // Differs from StatusAttackDamageAction: every entry still deals damage, but each player
        // number gets at most one ailment, the first accepted one in the order poison, paralysis,
        // seal, count-up and zombie.
        bool isHit = false;

        if (targets == null)
        {
            yield return isHit;
            yield break;
        }

        // ヒットしたプレイヤーNO
        List<int> hitPlayers = new List<int>();

        bool isFirst = true;
        foreach (EnemyStatusAttackDamageInfo targetInfo in targets)
        {
            SlammerPlayer target = targetInfo.Target;
            StatusAttackDamageInfo statusAttackInfo = targetInfo.DamageInfo;

            // ターゲット、攻撃情報なかったら行かない
            if (target == null || statusAttackInfo == null) continue;

            // はじめの一体目
            if (isFirst)
            {
                isFirst = false;

                // 攻撃開始エフェクト
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackStartEffect(CenterPosition, EnemyAttribute);
                yield return new WaitForSeconds(0.5f);

                // アニメーション
                if (viewController)
                {
                    viewController.AttackAnimation();
                    yield return new WaitForSeconds(0.1f);
                }
            }

            if (statusAttackInfo.DamageInfo != null)
            {
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackEffect(CenterPosition, target.DamagePosition, statusAttackInfo.DamageInfo.AttackerAttribute);
                if (attackInterval > 0f)
                    yield return new WaitForSeconds(attackInterval);

                // SE
                Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_dmg", false);
                Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.03f, 0.03f);
                target.Damage(statusAttackInfo.DamageInfo, EnemyNo, true);
            }

            // ヒット済みのプレイヤーはスキップ
            if (hitPlayers.Contains(target.PlayerNo)) continue;

            // Here isHit and the hit record depend on the target accepting the ailment. A rejected
            // poison lets the next ailment in the chain be tried.
            if (statusAttackInfo.CheckPoison() && target.Poison(statusAttackInfo.PoisonType, statusAttackInfo.PoisonTurn))
            {
                hitPlayers.Add(target.PlayerNo);
                isHit = true;
                Singleton<NLParticleManager>.Instance.GeneratePoisonEffect(target.CenterPosition);
                yield return new WaitForSeconds(0.5f);
            }
            else if (statusAttackInfo.CheckParalysis() && target.Paralysis(statusAttackInfo.ParalysisTurn))
            {
                hitPlayers.Add(target.PlayerNo);
                isHit = true;
                Singleton<NLParticleManager>.Instance.GenerateParalysisEffect(target.CenterPosition);
                yield return new WaitForSeconds(0.5f);
            }
            else if (statusAttackInfo.CheckSkillSealed() && target.SkillSealed(statusAttackInfo.SkillSealedTurn))
            {
                hitPlayers.Add(target.PlayerNo);
                isHit = true;
                Singleton<NLParticleManager>.Instance.GenerateSkillSealedEffect(target.CenterPosition);
                yield return new WaitForSeconds(0.5f);
            }
            else if (statusAttackInfo.CheckSkillCountUp())
            {
                // The count-up has no acceptance check, so when reached it always marks the player
                // hit.
                target.AddSkillCount(statusAttackInfo.UpCount);
                hitPlayers.Add(target.PlayerNo);
                isHit = true;
            }
            else if (statusAttackInfo.CheckZombie() && target.Zombie(statusAttackInfo.ZombieTurn))
            {
                hitPlayers.Add(target.PlayerNo);
                isHit = true;
                Singleton<NLParticleManager>.Instance.GenerateHealReverseEffect(target.CenterPosition);
                yield return new WaitForSeconds(0.5f);
            }
        }

        yield return isHit;
    }

    /// <summary>
    /// デバフ攻撃処理
    /// </summary>
    public IEnumerator DebuffAttackDamageActionOnlyFirstHit(List<EnemyDebuffAttackDamageInfo> targets, float attackInterval = 0.15f)
    {
        // Damage is applied for every entry, but each player number receives the attack debuff at
        // most once.
        bool isHit = false;

        if (targets == null)
        {
            yield return isHit;
            yield break;
        }

        // ヒットしたプレイヤーNO
        List<int> hitPlayers = new List<int>();

        bool isFirst = true;
        foreach (EnemyDebuffAttackDamageInfo targetInfo in targets)
        {
            SlammerPlayer target = targetInfo.Target;
            DebuffAttackDamageInfo debuffAttackInfo = targetInfo.DamageInfo;

            // ターゲット、攻撃情報なかったら行かない
            if (target == null || debuffAttackInfo == null) continue;

            // はじめの一体目
            if (isFirst)
            {
                isFirst = false;

                // 攻撃開始エフェクト
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackStartEffect(CenterPosition, EnemyAttribute);
                yield return new WaitForSeconds(0.5f);

                // アニメーション
                if (viewController)
                {
                    viewController.AttackAnimation();
                    yield return new WaitForSeconds(0.1f);
                }
            }

            if (debuffAttackInfo.DamageInfo != null)
            {
                Singleton<NLParticleManager>.Instance.GenerateEnemyAttackEffect(CenterPosition, target.DamagePosition, debuffAttackInfo.DamageInfo.AttackerAttribute);
                if (attackInterval > 0f)
                    yield return new WaitForSeconds(attackInterval);

                // SE
                Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_dmg", false);
                Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.03f, 0.03f);
                target.Damage(debuffAttackInfo.DamageInfo, EnemyNo, true);
            }

            // ヒット済みのプレイヤーはスキップ
            if (hitPlayers.Contains(target.PlayerNo)) continue;

            // The player is marked hit before AddDebuff is called, so its result does not affect
            // isHit or the record.
            if (debuffAttackInfo.CheckAttackDebuff())
            {
                hitPlayers.Add(target.PlayerNo);
                isHit = true;
                target.AddDebuff(SlammerStatusTypes.Attack, debuffAttackInfo.AttackDebuffValue, debuffAttackInfo.AttackDebuffTurn);
                yield return new WaitForSeconds(0.5f);
            }
        }

        yield return isHit;
    }

    /// <summary>
    /// 麻痺エフェクト
    /// </summary>
    public void ParalysisEffect()
    {
        // Plays the paralysis effect at this enemy's position only, with no wait.
        Singleton<NLParticleManager>.Instance.GenerateParalysisEffect(CenterPosition);
    }


    /// <summary>
    /// 属性攻撃力UPエフェクト
    /// </summary>
    public void AttackBuffEffect()
    {
    }
}
