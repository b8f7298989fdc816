/*
 * Runs one player-side slammer in battle. Init loads the character texture, has the battle bridge
 * spawn the SlammerComponent, subscribes to its damage, heal and status events, and caches skill,
 * attribute and voice data from the unit record. After that, the battle flow calls ReadyAttack,
 * LockOn and Fire for normal shots. It calls TurnElapsed once per turn to count down statuses,
 * buffs, counters and the skill gauge, and it runs the coroutines AttackDamageAction and
 * StatusAttackDamageAction to play skill hits on enemies. Buffs and debuffs live in two lists that
 * cancel matching entries from each other on insertion, and most state changes are pushed to the
 * BattlePlayerIcon when one was given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MonoBehaviour that owns the spawned slammer and the status state around it. Its transform is
/// handed to the spawn call, and Dead destroys this whole GameObject.
/// </summary>
public class SlammerPlayer : MonoBehaviour {

    #region Fields

    // スラマー
    protected SlammerComponent slammer;

    // 戦闘アイコン
    protected BattlePlayerIcon battleIcon;
    
    // スキル使ったか
    protected bool isSkillFire = false;
    
    // 移動位置
    protected Vector3 beforePosition;

    // 生成完了
    protected bool generateCompleted = false;

    // 活性
    protected bool isActive;

    // 攻撃したか
    protected bool isAttacked = false;

    // プレイヤーNO
    protected int playerNo;

    // キャラクターID
    protected int characterId;

    // スキルID
    protected int skillId;

    // スキル発動までのターン数
    protected int skillTurnCount;

    // プレイヤーデータ
    protected UnitCoreData unit;

    // ドロップ中心位置
    protected Vector3 centerPosition;

    // ダメージ表示位置
    protected Vector3 damagePosition;

    // スラマーのスケール
    protected float slammerScale = 1.2f;

    // 弱点属性
    protected int weakAttribute = -99;
    
    // 有利属性
    protected int strongAttribute = -99;
    
    // 毒ターン
    protected int poisonTurn = 0;

    // 毒種類
    protected PoisonTypes poisonLevel = PoisonTypes.Level1;

    // 麻痺ターン
    protected int paralysisTurn = 0;

    // スキル封印ターン
    protected int skillSealedTurn = 0;

    // ゾンビターン
    protected int zombieTurn = 0;

    // カウンターターン
    protected int counterTurn = 0;
    
    // Attack Buff
    protected List<SlammerStatus> buffList = new List<SlammerStatus>();

    // Attack DeBuff
    protected List<SlammerStatus> deBuffList = new List<SlammerStatus>();

    // カウンター発動フラグ
    protected bool isAttackCounter = false;

    // 攻撃を受けた敵の番号リスト
    protected List<int> attackCounterEnemyList = new List<int>();

    // 特別カウンターターン
    protected List<PlayerSpecialCounter> specialCounterList = new List<PlayerSpecialCounter>();

    // 特別カウンター発動フラグ
    protected bool isAttackSpecialCounter = false;

    // 特別カウンター攻撃を受けた敵の番号リスト
    protected List<int> attackSpecialCounterEnemyList = new List<int>();

    // Tap VoiceName
    private string tapVoiceName;

    // Damage VoiceName
    private string damageVoiceName;

    // Skill VoiceName
    private string skillVoiceName;

    #endregion

    #region Delegate

    // ダメージ
    public delegate void DamageHandler(int damage);
    /// <summary>
    /// Raised with a flat amount by both Damage overloads, poison ticks included, and only while
    /// isActive is set. Dead nulls it so later damage reaches no subscriber.
    /// </summary>
    public event DamageHandler damageHandler;

    // 回復
    public delegate void HealHandler(int heal);
    /// <summary>
    /// Raised by the private Heal(int), which Init hooks to the slammer's heal event. Like the
    /// other events, it is dropped while inactive and cleared by Dead.
    /// </summary>
    public event HealHandler healHandler;

    // 回復
    public delegate void HealRatioHandler(float heal);
    /// <summary>
    /// Raised with a ratio rather than an amount, only from the private Heal(float) overload. Dead
    /// clears it together with the other two events.
    /// </summary>
    public event HealRatioHandler healRatioHandler;

    #endregion

    #region Accessor

    /// <summary>
    /// スラマー取得
    /// </summary>
    public SlammerComponent Slammer
    {
        // Stays null until Init spawns the slammer. Most methods below guard with Unity's implicit
        // bool test before touching it.
        get { return this.slammer; }
    }
    
    /// <summary>
    /// ロード完了
    /// </summary>
    public bool GeneratCompleted
    {
        // False for the whole time Init is loading, and also when Init quits early on null data.
        // It becomes true only when the entire Init coroutine has finished.
        get { return this.generateCompleted; }
    }

    /// <summary>
    /// 攻撃したか
    /// </summary>
    public bool IsAttacked
    {
        // Set by Fire and ParalysisCancelAttack and cleared by ReadyAttack. While true, Fire does
        // nothing and SkillReady is false.
        get { return this.isAttacked; }
    }

    /// <summary>
    /// プレイヤーNO
    /// </summary>
    public int PlayerNo
    {
        get { return this.playerNo; }
    }

    /// <summary>
    /// キャラクターID
    /// </summary>
    public int CharacterId
    {
        get { return this.characterId; }
    }

    /// <summary>
    /// スキルID
    /// </summary>
    public int SkillId
    {
        get { return this.skillId; }
    }

    /// <summary>
    /// スキル名
    /// </summary>
    public string SkillName
    {
        get
        {
            if (unit == null)
            {
                return string.Empty;
            }

            // Read from the unit record on each call, so the name follows the unit data rather
            // than any cached copy.
            return unit.UnitCharacter.SkillParam.name;
        }
    }

    /// <summary>
    /// スキル説明文
    /// </summary>
    public string SkillDetailText
    {
        get
        {
            if (unit == null)
            {
                return string.Empty;
            }

            return unit.UnitCharacter.SkillParam.description;
        }
    }

    /// <summary>
    /// スキル発動までのターン数
    /// </summary>
    public int SkillTurnCount
    {
        // Counted down in TurnElapsed and refilled by SkillFire. A value of 0 means the skill
        // gauge is charged.
        get { return this.skillTurnCount; }
    }

    /// <summary>
    /// 必殺技発動可能か
    /// </summary>
    public bool SkillReady
    {
        // All three conditions must hold: the gauge is at 0, no shot has been fired since the last
        // ReadyAttack, and no seal is active. Example: SkillTurnCount 0 with SkillSealedTurn 2
        // gives false until the seal runs out.
        get { return this.SkillTurnCount == 0 && IsAttacked == false && IsSkillSealed == false; }
    }

    /// <summary>
    /// スラマーのスケール
    /// </summary>
    public float SlammerScale
    {
        // The field starts at 1.2, and Init replaces it with the spawned slammer's local x scale.
        get { return this.slammerScale; }
    }

    /// <summary>
    /// プレイヤーデータ
    /// </summary>
    public UnitCoreData Unit
    {
        get { return this.unit; }
    }

    /// <summary>
    /// オーブドロップ着弾位置
    /// </summary>
    public Vector3 OrbTargetPosition
    {
        get
        {
            // Falls back to Vector3.zero when Init received no battle icon, which is the same
            // value centerPosition and damagePosition keep in that case.
            if (battleIcon)
            {
                return battleIcon.OrbTargetPosition;
            }

            return Vector3.zero;
        }
    }

    /// <summary>
    /// ドロップ中心位置
    /// </summary>
    public Vector3 CenterPosition
    {
        get { return this.centerPosition; }
    }

    /// <summary>
    /// ダメージ表示位置
    /// </summary>
    public Vector3 DamagePosition
    {
        get { return this.damagePosition; }
    }

    /// <summary>
    /// プレイヤーHP
    /// </summary>
    public int PlayerHP
    {
        get
        {
            if (unit == null)
            {
                return 0;
            }

            // Returns 0 before Init sets a unit. Poison damage is derived from this value.
            return unit.TotalHp;
        }
    }

    /// <summary>
    /// プレイヤー攻撃
    /// </summary>
    public int PlayerAttack
    {
        get
        {
            if (unit == null)
            {
                return 0;
            }
            
            // The AttackOne debuff replaces base attack with 1, but the bridge's flat buff bonus
            // is still added. Example: with a flat +50 buff the result is 1 + 50 = 51, and without
            // AttackOne it would be TotalAttack + 50.
            if (IsAttackOne())
            {
                return 1 + Singleton<BattleBridgeManager>.Instance.GetAttackFixedBuffValue(this.BuffList);
            }

            return unit.TotalAttack + Singleton<BattleBridgeManager>.Instance.GetAttackFixedBuffValue(this.BuffList);
        }
    }

    /// <summary>
    /// プレイヤー攻撃バフ反映後
    /// </summary>
    public int PlayerAttackBuff
    {
        // The bridge returns one combined factor from both lists, and the rounded product is added
        // on top of PlayerAttack, which is evaluated twice. Example: PlayerAttack 200 with factor
        // 0.25 gives 200 + 50 = 250, and with factor -0.1 it gives 200 - 20 = 180.
        get { return PlayerAttack + Utility.Round(this.PlayerAttack * Singleton<BattleBridgeManager>.Instance.GetAttackBuffValue(this.BuffList, this.DeBuffList)); }
    }

    /// <summary>
    /// プレイヤー回復
    /// </summary>
    public int PlayerHeal
    {
        get
        {
            if (unit == null)
            {
                return 0;
            }

            // The HealOne debuff pins heal to 1. Unlike PlayerAttack, no flat buff value is added
            // here.
            if (IsHealOne())
            {
                return 1;
            }

            return unit.TotalHeal;
        }
    }

    /// <summary>
    /// プレイヤー回復バフ反映後
    /// </summary>
    public int PlayerHealBuff
    {
        // Works the same way as PlayerAttackBuff, using the heal factor. Example: PlayerHeal 80
        // with factor 0.5 gives 80 + 40 = 120.
        get { return PlayerHeal + Utility.Round(this.PlayerHeal * Singleton<BattleBridgeManager>.Instance.GetHealBuffValue(this.BuffList, this.DeBuffList)); }
    }

    /// <summary>
    /// プレイヤー攻撃属性
    /// </summary>
    public int PlayerAttribute
    {
        get
        {
            if (unit == null)
            {
                // Returns -1 before Init. IsMatchAttackAttribute and the attack-attribute buff
                // filters compare against this value.
                return -1;
            }

            return unit.UnitCharacter.CharacterParam.attribute;
        }
    }

    /// <summary>
    /// プレイヤー弱点属性
    /// </summary>
    public int PlayerWeakAttribute
    {
        // Computed once in Init from the character's attribute and cached. It reads -99 until Init
        // has run.
        get { return this.weakAttribute; }
    }

    /// <summary>
    /// プレイヤー有利属性
    /// </summary>
    public int PlayerStrongAttribute
    {
        get { return this.strongAttribute; }
    }

    /// <summary>
    /// プレイヤー種族
    /// </summary>
    public int UnitTypeCode
    {
        get
        {
            if (unit == null)
            {
                return -1;
            }

            // Init also uses this same type id to build the voice cue names.
            return unit.UnitCharacter.TypeParam.type_id;
        }
    }

    /// <summary>
    /// バフリスト
    /// </summary>
    public IList<SlammerStatus> BuffList
    {
        // Returns the live list itself, not a copy. It is also the list the bridge reads for the
        // flat attack bonus and the attack and heal factors.
        get { return this.buffList; }
    }

    /// <summary>
    /// DeBuffリスト
    /// </summary>
    public IList<SlammerStatus> DeBuffList
    {
        get { return this.deBuffList; }
    }

    /// <summary>
    /// 毒ターン
    /// </summary>
    public int PoisonTurn
    {
        get { return this.poisonTurn; }
    }

    /// <summary>
    /// 毒か？
    /// </summary>
    public bool IsPoison
    {
        // Each status flag here is just its counter being positive. TurnElapsed decrements the
        // counters one per turn, and the Reset methods set them straight to 0.
        get { return this.PoisonTurn > 0; }
    }

    /// <summary>
    /// 毒レベル
    /// </summary>
    public PoisonTypes PoisonLevel
    {
        get { return this.poisonLevel; }
    }

    /// <summary>
    /// 麻痺ターン
    /// </summary>
    public int ParalysisTurn
    {
        get { return this.paralysisTurn; }
    }

    /// <summary>
    /// 麻痺か？
    /// </summary>
    public bool IsParalysis
    {
        get { return this.ParalysisTurn > 0; }
    }

    /// <summary>
    /// スキル封印ターン
    /// </summary>
    public int SkillSealedTurn
    {
        get { return this.skillSealedTurn; }
    }

    /// <summary>
    /// スキル封印か？
    /// </summary>
    public bool IsSkillSealed
    {
        get { return this.SkillSealedTurn > 0; }
    }

    /// <summary>
    /// ゾンビターン
    /// </summary>
    public int ZombieTurn
    {
        get { return this.zombieTurn; }
    }

    /// <summary>
    /// ゾンビか？
    /// </summary>
    public bool IsZombie
    {
        get { return this.ZombieTurn > 0; }
    }

    /// <summary>
    /// カウンターターン数
    /// </summary>
    public int CounterTurn
    {
        get { return this.counterTurn; }
    }

    /// <summary>
    /// カウンター中か？
    /// </summary>
    public bool IsCounter
    {
        get { return this.CounterTurn > 0; }
    }

    /// <summary>
    /// カウンター発動したか？
    /// </summary>
    public bool IsAttackCounter
    {
        get { return this.isAttackCounter; }
    }

    /// <summary>
    /// Special カウンター中か？
    /// </summary>
    public bool IsSpecialCounter
    {
        // True while any special counter entry remains. TurnElapsed removes entries that are no
        // longer Effective.
        get { return this.specialCounterList.Count > 0; }
    }

    /// <summary>
    /// Special カウンター発動したか？
    /// </summary>
    public bool IsAttackSpecialCounter
    {
        get { return this.isAttackSpecialCounter; }
    }

    /// <summary>
    /// ジャンヌか？
    /// </summary>
    public bool IsJanne
    {
        get
        {
            if (this.Unit == null)
            {
                return false;
            }

            // True only for unit IDs 304 and 305, and false before Init sets a unit.
            return this.Unit.UnitID == 304 || this.Unit.UnitID == 305;
        }
    }

    #endregion
    
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="playerData">プレイヤーデータ</param>
    /// <param name="playerNo">プレイヤーNO</param>
    /// <returns></returns>
    public IEnumerator Init(UnitCoreData playerData, int playerNo, Vector3 pos, BattlePlayerIcon battleIcon)
    {
        // Reset first so GeneratCompleted stays false through the whole load, including when
        // playerData is null and the coroutine ends right here.
        this.generateCompleted = false;
        
        if (playerData == null)
        {
            yield break;
        }

        this.unit = playerData;
        // Weak and strong attributes are looked up once here from the character's attribute and
        // kept for the rest of the battle.
        this.weakAttribute = Singleton<BattleBridgeManager>.Instance.GetWeakAttribute(unit.UnitCharacter.CharacterParam.attribute);
        this.strongAttribute = Singleton<BattleBridgeManager>.Instance.GetStrongAttribute(unit.UnitCharacter.CharacterParam.attribute);

        // キャラクターID（スラマーのテクスチャ用）
        this.characterId = unit.UnitCharacter.CharacterParam.character_id;
        // The texture request runs as a nested coroutine. Its last yielded value, read through
        // Current, is expected to be a ResourceLoadTexture; anything else falls back to
        // EmptyPlayerTexture.
        IEnumerator textureRequest = Singleton<NLResourceManager>.Instance.GetPlayerMaterialTexture(characterId);
        yield return StartCoroutine(textureRequest);
        ResourceLoadTexture response = textureRequest.Current as ResourceLoadTexture;
        Texture slammerTexture;
        if (response == null)
        {
            slammerTexture = Singleton<NLResourceManager>.Instance.EmptyPlayerTexture;
        }
        else
        {
            slammerTexture = response.LoadTexture;
        }

        // The spawn happens after the texture load so the material can be set at once. The five
        // subscriptions let the slammer push damage, heal and status changes back into this object
        // and on to its icon.
        this.slammer = Singleton<BattleBridgeManager>.Instance.GenerateSlammer(playerData, transform, pos, playerNo);
        this.slammer.damageHandler += Damage;
        this.slammer.healHandler += Heal;
        this.slammer.statusInfoUpdateHandler += StatusInfoUpdateHandler;
        this.slammer.statusUpdateHandler += StatusUpdateHandler;
        this.slammer.buffDebuffUpdateHandler += BuffDebuffUpdateHandler;

        this.slammer.SetMaterialTexture(slammerTexture);

        // Read from the spawned object, so SlammerScale follows whatever scale the bridge applied.
        this.slammerScale = this.slammer.transform.localScale.x;
        this.battleIcon = battleIcon;

        this.skillId = playerData.UnitCharacter.SkillParam.skill_id;
        // The gauge starts full at the skill's configured turn count, so SkillReady is false until
        // that many turns have elapsed.
        this.skillTurnCount = playerData.UnitCharacter.SkillParam.turn;
        this.playerNo = playerNo;

        // ボイスの設定
        tapVoiceName = string.Format("type{0}_tap", playerData.UnitCharacter.TypeParam.type_id);
        // Voice cues are keyed by the unit's type id. For example, type id 3 gives "type3_tap",
        // "type3_damage" and "type3_skill".
        damageVoiceName = string.Format("type{0}_damage", playerData.UnitCharacter.TypeParam.type_id);
        skillVoiceName = string.Format("type{0}_skill", playerData.UnitCharacter.TypeParam.type_id);

        // Counter records and flags are cleared before the player becomes active, so no trigger
        // can be carried in from earlier state.
        isAttackCounter = false;
        attackCounterEnemyList.Clear();

        isAttackSpecialCounter = false;
        attackSpecialCounterEnemyList.Clear();

        this.isSkillFire = false;
        this.isAttacked = false;
        this.isActive = true;

        // beforePosition starts at the spawn position. ReadyAttack overwrites it only when the
        // slammer is moved elsewhere.
        this.beforePosition = this.slammer.transform.position;

        if (battleIcon)
        {
            // The center point sits 0.45 above the orb target and anchors every effect on this
            // player. The damage text sits 0.6 above it, with z taken from the front particle
            // canvas so it shares that canvas's depth. Without an icon, both positions stay at
            // Vector3.zero.
            centerPosition = new Vector3(battleIcon.OrbTargetPosition.x, battleIcon.OrbTargetPosition.y + 0.45f, battleIcon.OrbTargetPosition.z);
            damagePosition = new Vector3(battleIcon.OrbTargetPosition.x, battleIcon.OrbTargetPosition.y + 0.6f, Singleton<BattleBridgeManager>.Instance.Canvas_FrontParticle.position.z);
        }
        // The slammer stays hidden after loading until AppearStage calls ShowSlammer.
        HideSlammer();
        this.generateCompleted = true;
    }

    /// <summary>
    /// ステージ出現
    /// </summary>
    public void AppearStage()
    {
        if (this.slammer)
        {
            this.slammer.ShowSlammer();
        }
    }

    /// <summary>
    /// 活性状態取得
    /// </summary>
    /// <returns></returns>
    public bool IsSleep()
    {
        // An inactive player, or one without a slammer, always reports asleep. Otherwise the
        // slammer's own IsSleep decides.
        if (isActive == false)
        {
            return true;
        }

        if (this.slammer)
        {
            return this.slammer.IsSleep;
        }

        return true;
    }

    /// <summary>
    /// スラマーの非表示
    /// </summary>
    public void HideSlammer()
    {
        if (this.slammer)
        {
            this.slammer.HideSlammer();
        }
    }

    /// <summary>
    /// 攻撃モードに移行
    /// </summary>
    public void OffensivePosition()
    {
        if (battleIcon)
        {
            battleIcon.OffensivePosition();
        }
    }

    /// <summary>
    /// 待機モードに移行
    /// </summary>
    public void DeffensivePosition()
    {
        if (battleIcon)
        {
            battleIcon.DeffensivePosition();
        }
    }

    /// <summary>
    /// 麻痺解除前のキャンセル
    /// </summary>
    public void ParalysisCancelAttack()
    {
        // これで判定させる
        this.isAttacked = true;
    }

    /// <summary>
    /// 麻痺解除
    /// </summary>
    public void CancelParalysis()
    {
        // 初期化位置はめんどいので固定で
        ReadyAttack(new Vector3(0f, 3f, 0f));
    }

    /// <summary>
    /// 攻撃するために位置設定を行う
    /// </summary>
    public void ReadyAttack(Vector3 initPosition)
    {
        // Cleared first, so Fire and SkillReady work again for the new turn even when there is no
        // slammer.
        this.isAttacked = false;
        if (this.slammer)
        {
            // beforePosition is overwritten only when the slammer actually sits somewhere else.
            // Calling ReadyAttack twice at the same point therefore keeps the earlier position.
            if (initPosition != this.slammer.transform.position)
            {
                this.beforePosition = this.slammer.transform.position;
            }

            this.slammer.ReadyAttack(initPosition);
        }
    }

    /// <summary>
    /// 攻撃するためにスラマーを固定
    /// </summary>
    public void LockOn(Vector3 attackPosition)
    {
        if (this.slammer)
        {
            // Hands the aim point to the slammer, which prepares a direct attack toward it.
            this.slammer.LockOnDirectAttack(attackPosition);
        }
    }

    /// <summary>
    /// 発射！
    /// </summary>
    public void Fire()
    {
        // すでに攻撃済みの場合何もしない
        if (this.IsAttacked)
        {
            // This guard lets Fire act only once per turn. A second call, or a call after
            // ParalysisCancelAttack, does nothing until ReadyAttack clears the flag.
            return;
        }

        if (this.slammer)
        {
            VoiceTap();
            this.slammer.Fire();
        }

        // Set even without a slammer, so the turn still counts as used and SkillReady turns false.
        this.isAttacked = true;
    }

    /// <summary>
    /// 必殺技発射！
    /// </summary>
    public void SkillFire()
    {
        // isSkillFire tells the next TurnElapsed, or Revival, to redraw the gauge without
        // decrementing it. That way the freshly refilled count is not reduced in the same turn.
        this.isSkillFire = true;

        if (battleIcon)
        {
            battleIcon.EmptySkillCount();
        }
        // The gauge refills to the skill's configured turn. For example, a 5-turn skill shows 5
        // again right after use.
        skillTurnCount = unit.UnitCharacter.SkillParam.turn;
    }

    /// <summary>
    /// 麻痺動作
    /// </summary>
    public void ParalysisMove()
    {
        // Only plays the paralysis effect at the center point. No status counter changes here.
        Singleton<NLParticleManager>.Instance.GenerateParalysisEffect(CenterPosition);
    }

    /// <summary>
    /// 毒処理
    /// </summary>
    public IEnumerator DamageOverTurn()
    {
        // 毒
        if (this.IsPoison)
        {
            // 毒の上昇HP割合を取得する
            float hpRatio = 0f;
            // The poison level picks the share of TotalHp lost per tick: Level1 5%, Level2 10%,
            // Level3 15%. Any other value leaves 0, which the minimum below raises to 1.
            switch (poisonLevel)
            {
                case PoisonTypes.Level1:
                    hpRatio = 0.05f;
                    break;
                case PoisonTypes.Level2:
                    hpRatio = 0.1f;
                    break;
                case PoisonTypes.Level3:
                    hpRatio = 0.15f;
                    break;
            }

            // エフェクトとSE
            Singleton<NLParticleManager>.Instance.GeneratePoisonEffect(CenterPosition);
            Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_poison", false);

            // The result is truncated toward zero, with a floor of 1. Example: 190 HP at Level1
            // gives (int)9.5 = 9, and 10 HP at Level1 gives 0, which is raised to 1.
            int damage = (int)(this.PlayerHP * hpRatio);
            if (damage <= 0)
            {
                damage = 1;
            }
            
            // Goes through Damage(int), so the damage voice plays and damageHandler receives the
            // amount. No damage text is shown for poison.
            Damage(damage);

            // A one-second pause lets the effect play before the calling coroutine continues. A
            // non-poisoned player returns at once.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// ターン経過通知
    /// </summary>
    public void TurnElapsed(bool penalty)
    {
        // Each status counter drops by one only while it is positive, so none goes below 0. The
        // poison tick itself is in DamageOverTurn, so the order of the two calls decides whether a
        // poison with 1 turn left still deals damage.
        if (this.IsPoison)
        {
            this.poisonTurn--;
        }

        if (this.IsParalysis)
        {
            this.paralysisTurn--;
        }

        if (this.IsSkillSealed)
        {
            this.skillSealedTurn--;
        }

        if (this.IsCounter)
        {
            this.counterTurn--;
        }

        if (this.IsZombie)
        {
            this.zombieTurn--;
        }

        // Each buff counts itself down, then RemoveBuff drops the entries that are no longer
        // Effective. It refreshes the icon only if something was removed. Debuffs and special
        // counters below follow the same pattern.
        foreach (SlammerStatus status in buffList)
        {
            status.TurnElapsed();
        }

        // 効果が切れたら除外
        RemoveBuff();

        foreach (SlammerStatus status in deBuffList)
        {
            status.TurnElapsed();
        }

        // 効果が切れたら除外
        RemoveDebuff();

        foreach (PlayerSpecialCounter counter in specialCounterList)
        {
            counter.TurnElapsed();
        }

        // 効果が切れたら除外
        specialCounterList.RemoveAll(x => !x.Effective);

        // UpdateStatusInfo refreshes the icon's status description once, after all the countdowns.
        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatusInfo(this);
        }

        // スキル発動カウントを下げる
        if (isSkillFire)
        {
            // If a skill was used this turn, the flag is cleared and the gauge is redrawn without
            // animation; the decrement is skipped.
            isSkillFire = false;
            if (battleIcon)
            {
                battleIcon.SetSkillCountNoAnimation(skillTurnCount, IsSkillSealed);
            }
        }
        else if(!penalty) // ペナルティ判定中でない
        {
            // When penalty is true, this branch is skipped, so the gauge neither changes nor
            // redraws this turn.
            if (skillTurnCount > 0)
            {
                // スタン中は減らない
                if (slammer.IsStun == false)
                {
                    // The decrement is skipped while the slammer is stunned. Example: a count of 3
                    // stays 3 through a stunned turn and becomes 2 on the next normal one, with an
                    // animated redraw.
                    this.skillTurnCount--;
                    if (battleIcon)
                    {
                        battleIcon.SetSkillCount(skillTurnCount, IsSkillSealed);
                    }
                }
            }
            else
            {
                // At 0 the count stays put and is only redrawn, so the sealed state shown on the
                // icon stays current.
                if (battleIcon)
                {
                    battleIcon.SetSkillCountNoAnimation(skillTurnCount, IsSkillSealed);
                }
            }
        }
        
        // Counter triggers recorded this turn are dropped whether or not AttackCounter or
        // AttackSpecialCounter consumed them first.
        isAttackCounter = false;
        attackCounterEnemyList.Clear();

        isAttackSpecialCounter = false;
        attackSpecialCounterEnemyList.Clear();
    }

    /// <summary>
    /// スキル発動カウントセット
    /// </summary>
    /// <param name="count">回数</param>
    public void SetSkillCount(int count)
    {
        // Does nothing at all without a slammer. Negative counts are clamped, so SetSkillCount(-2)
        // stores 0 and the icon shows 0 with animation.
        if (this.slammer)
        {
            this.skillTurnCount = count;

            if (skillTurnCount < 0)
            {
                skillTurnCount = 0;
            }

            if (this.battleIcon)
            {
                this.battleIcon.SetSkillCount(skillTurnCount, IsSkillSealed);
            }
        }
    }

    /// <summary>
    /// スキル発動カウントを指定数減らす
    /// </summary>
    /// <param name="count">回数</param>
    public void SubtractSkillCount(int count)
    {
        if (this.slammer)
        {
            // Only a positive count is reduced, and it is clamped at 0. Example: 3 minus 5 gives
            // 0. The icon is redrawn even when the count was already 0.
            if (this.skillTurnCount > 0)
            {
                this.skillTurnCount -= count;

                if (skillTurnCount < 0)
                {
                    skillTurnCount = 0;
                }
            }

            if (this.battleIcon)
            {
                this.battleIcon.SetSkillCount(skillTurnCount, IsSkillSealed);
            }
        }
    }
    
    /// <summary>
    /// スキル発動カウントを指定数増やす
    /// </summary>
    /// <param name="count">回数</param>
    public void AddSkillCount(int count)
    {
        if (this.slammer)
        {
            // There is no upper clamp, so the count can exceed the skill's configured turn. The
            // icon is redrawn with animation.
            this.skillTurnCount += count;

            if (this.battleIcon)
            {
                this.battleIcon.SetSkillCount(skillTurnCount, IsSkillSealed);
            }
        }
    }

    /// <summary>
    /// 状態を元に戻す
    /// </summary>
    public void ResetCondition()
    {
        if (this.slammer)
        {
            this.slammer.ResetCondition();
        }
    }

    /// <summary>
    /// 総攻撃力のリセット
    /// </summary>
    public void ResetCombo()
    {
        if (this.slammer)
        {
            this.slammer.ResetCombo();
        }
    }

    /// <summary>
    /// スラマー消失開始
    /// </summary>
    public void SlammerDestroy()
    {
        // Same path as death: Dead stops and destroys the slammer, clears the events, and destroys
        // this object.
        this.Dead();
    }
    
    /// <summary>
    /// 復活
    /// </summary>
    public void Revival()
    {
        // Same handling as the skill-used branch of TurnElapsed, so a skill fired before Revival
        // does not leave the flag set for a later turn.
        if (this.isSkillFire)
        {
            this.isSkillFire = false;
            if (battleIcon)
            {
                battleIcon.SetSkillCountNoAnimation(skillTurnCount, IsSkillSealed);
            }
        }

        this.isAttackCounter = false;
        this.attackCounterEnemyList.Clear();

        this.isAttackSpecialCounter = false;
        this.attackSpecialCounterEnemyList.Clear();

        // Clears poison, paralysis, seal and zombie turns. Buffs, debuffs, counter turns and the
        // skill count are left as they are.
        this.ResetStatus();

        if (this.slammer)
        {
            // The slammer resets its own status state as well, after this object's counters.
            this.slammer.ResetStatus();
        }
    }

    /// <summary>
    /// 勝った時のスラマー動作
    /// </summary>
    public void WinningMove()
    {
        if (this.slammer)
        {
            this.slammer.WinningMove();
        }
    }

    #region Method

    /// <summary>
    /// 回復
    /// </summary>
    /// <param name="heal">回復量</param>
    private void Heal(int heal)
    {
        // Heal events from the slammer are dropped while inactive. Otherwise they go to the
        // healHandler subscribers unchanged.
        if (isActive == false)
        {
            return;
        }

        if (this.healHandler != null)
        {
            this.healHandler(heal);
        }
    }

    /// <summary>
    /// Ratio-based variant that forwards to healRatioHandler under the same isActive rule.
    /// </summary>
    private void Heal(float healRatio)
    {
        if (isActive == false)
        {
            return;
        }

        if (this.healRatioHandler != null)
        {
            this.healRatioHandler(healRatio);
        }
    }

    /// <summary>
    /// ダメージ
    /// </summary>
    /// <param name="damage">ダメージ</param>
    public void Damage(int damage)
    {
        // Inactive players ignore damage entirely, voice included. The voice plays even when no
        // subscriber is attached to damageHandler.
        if (isActive == false)
        {
            return;
        }
        VoiceDamage();

        if (this.damageHandler != null)
        {
            this.damageHandler(damage);
        }
    }

    /// <summary>
    /// ダメージ
    /// </summary>
    /// <param name="damage">ダメージ情報</param>
    /// <param name="enemyNo">敵No</param>
    public void Damage(AttackDamageInfo damageInfo, int enemyNo, bool isEffect = true)
    {
        if (isActive == false)
        {
            return;
        }

        if (damageInfo == null)
        {
            return;
        }

        // A non-counter hit during an active counter records the attacker's number. If the same
        // enemy hits twice, the number is listed twice, and AttackCounter returns every entry.
        // Counter damage never records, so counter hits cannot trigger further counters here.
        if (IsCounter && !damageInfo.IsCounter) 
        {
            isAttackCounter = true;
            attackCounterEnemyList.Add(enemyNo);
        }

        // Special counters record hits under the same rule, in their own list, independent of the
        // normal counter.
        if (IsSpecialCounter && !damageInfo.IsCounter)
        {
            isAttackSpecialCounter = true;
            attackSpecialCounterEnemyList.Add(enemyNo);
        }

        int damage = damageInfo.Damage;
        // DamageInvalid zeroes the damage only after the counters are recorded, so a blocked hit
        // can still trigger a counter.
        if (IsDamageInvalid())
        {
            damage = 0;
        }

        if (isEffect)
        {
            // The "N0" format adds thousands separators. For example, 12345 shows as 12,345 under
            // an English culture. The text is red at size 35 and appears at damagePosition.
            Singleton<NLParticleManager>.Instance.GenerateFlyTextUI(damage.ToString("N0"), damagePosition, Color.red, 35);
        }

        // Passes the possibly zeroed amount to Damage(int), so the damage voice plays even for 0.
        Damage(damage);
    }

    /// <summary>
    /// 死亡演出
    /// </summary>
    private void DeadEffect()
    {
        Dead();
    }

    /// <summary>
    /// 死亡
    /// </summary>
    private void Dead()
    {
        // The slammer is told to die and then destroyed before this object. The events are nulled
        // so no further damage or heal reaches subscribers, and Unity's Destroy removes this
        // GameObject after the current frame's update.
        if (this.slammer)
        {
            this.slammer.Dead();
            this.slammer.SlammerDestroy();
        }

        damageHandler = null;
        healHandler = null;
        healRatioHandler = null;

        Destroy(gameObject);
    }

    /// <summary>
    /// ステータスアップデートハンドラ
    /// </summary>
    private void StatusUpdateHandler()
    {
        // Relays the slammer's status change to the icon, which reads everything it needs back
        // from this object.
        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// Buff and debuff changes reported by the slammer get the same icon refresh as status changes.
    /// </summary>
    private void BuffDebuffUpdateHandler()
    {
        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// ステータスアップデートハンドラ（説明用）
    /// </summary>
    private void StatusInfoUpdateHandler()
    {
        // Refreshes the icon's descriptive status info rather than the status display itself.
        if (battleIcon)
        {
            battleIcon.UpdateStatusInfo(this);
        }
    }

    /// <summary>
    /// 属性判定：属性一致
    /// </summary>
    /// <param name="attr">属性ID</param>
    /// <returns></returns>
    public bool IsMatchAttackAttribute (int attr)
    {
        // PlayerAttribute is -1 before Init, so passing -1 matches an unloaded player.
        return this.PlayerAttribute == attr;
    }

    /// <summary>
    /// 判定：与ダメージ無効
    /// </summary>
    /// <returns></returns>
    public bool IsDamageInvalid()
    {
        // Checks the buff list only. A single DamageInvalid entry is enough.
        return this.buffList.Exists(x => x.StatusType == SlammerStatusTypes.DamageInvalid);
    }

    /// <summary>
    /// 判定：ゲージ追加
    /// </summary>
    /// <returns></returns>
    public bool IsAddAttackGauge()
    {
        // True while any AddGaugeRandomMember buff is present. Its value and turns are not read.
        return this.buffList.Exists(x => x.StatusType == SlammerStatusTypes.AddGaugeRandomMember);
    }

    /// <summary>
    /// 判定：デバフ効果無効
    /// </summary>
    /// <returns></returns>
    public bool IsDeBuffInvalid()
    {
        // Although DebuffInvalid works against debuffs, it is stored as a buff and blocks
        // AddDebuff and AddDebuffs unless they are forced.
        return this.buffList.Exists(x => x.StatusType == SlammerStatusTypes.DebuffInvalid);
    }

    /// <summary>
    /// 判定：攻撃力１
    /// </summary>
    /// <returns></returns>
    public bool IsAttackOne()
    {
        // AttackOne, HealOne and BuffInvalid are searched in the debuff list, while DamageInvalid,
        // AddGaugeRandomMember and DebuffInvalid are searched in the buff list.
        return this.deBuffList.Exists(x => x.StatusType == SlammerStatusTypes.AttackOne);
    }

    /// <summary>
    /// 判定：回復力１
    /// </summary>
    /// <returns></returns>
    public bool IsHealOne()
    {
        // True while any HealOne debuff is present, which makes PlayerHeal return 1.
        return this.deBuffList.Exists(x => x.StatusType == SlammerStatusTypes.HealOne);
    }

    /// <summary>
    /// 判定：バフ効果無効
    /// </summary>
    /// <returns></returns>
    public bool IsBuffInvalid()
    {
        // BuffInvalid blocks unforced buffs, Counter and AddSpecialCounter.
        return this.deBuffList.Exists(x => x.StatusType == SlammerStatusTypes.BuffInvalid);
    }

    /// <summary>
    /// バフ・カウンター・特別カウンターをリセット
    /// </summary>
    public void ClearBuff()
    {
        // Counters count as buffs here. Both are reset with their own icon refresh suppressed, and
        // the one UpdateStatus call at the end covers all three.
        ResetCounter(false);
        ResetSpecialCounter(false);

        buffList.Clear();

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// デバフをリセット
    /// </summary>
    public void ClearDeBuff()
    {
        // Removes every debuff at once, including AttackOne, HealOne and BuffInvalid, then
        // refreshes the icon.
        deBuffList.Clear();

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// ドロップアップをクリア
    /// </summary>
    public void ClearBuffDropUp()
    {
        // Removes only the drop-up buffs. This wrapper adds the icon refresh that RemoveBuffDropUp
        // leaves out.
        RemoveBuffDropUp();

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// タイプ指定リセット
    /// </summary>
    /// <param name="statusType"></param>
    public void ResetBuff(SlammerStatusTypes statusType)
    {
        // RemoveAll returns the number removed. The icon is refreshed only when at least one entry
        // matched.
        if (buffList.RemoveAll(x => x.StatusType == statusType) > 0)
        {
            if (battleIcon)
            {
                battleIcon.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// バフ無視でバフつける
    /// </summary>
    /// <param name="statusType">効果タイプ</param>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    public void AddBuffForce(SlammerStatusTypes statusType, float value, int turn)
    {
        // Zero values and non-positive turns are refused before any status is built. The true flag
        // skips the BuffInvalid check.
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        AddBuff(new SlammerStatus(statusType, value, turn), true);
    }

    /// <summary>
    /// バフつける
    /// </summary>
    /// <param name="statusType">効果タイプ</param>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    public void AddBuff(SlammerStatusTypes statusType, float value, int turn)
    {
        // Same checks as AddBuffForce, but an active BuffInvalid debuff still blocks this buff.
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        AddBuff(new SlammerStatus(statusType, value, turn));
    }

    /// <summary>
    /// HP上昇
    /// </summary>
    /// <param name="statusType">効果タイプ</param>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    public void AddBuff(SlammerStatusTypes statusType, int value, int turn)
    {
        // Integer-valued overload; the guard rejects a value of exactly 0 and turns of 0 or less.
        if (turn <= 0 || value == 0)
        {
            return;
        }

        AddBuff(new SlammerStatus(statusType, value, turn));
    }

    /// <summary>
    /// 攻撃属性補正つける
    /// </summary>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    /// <param name="attr">属性（属性Noから攻撃属性をつける）-1で全て</param>
    public void AddBuffAttackAtrribute(float value, int turn, int attr)
    {
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        // Applies only when attr equals the player's own attribute or is -1, and the stored
        // attribute is always the player's. Example: a player of attribute 2 takes the buff for
        // attr 2 or -1 and ignores it for attr 1.
        if (this.PlayerAttribute != attr && attr != -1)
        {
            return;
        }

        // Passes the player's attribute, not attr, so an attr of -1 still stores a concrete
        // attribute.
        AddBuff(new SlammerStatus(SlammerStatusTypes.AttackAttribute, value, turn, this.PlayerAttribute));
    }

    /// <summary>
    /// ドロップアップ効果のバフを削除
    /// </summary>
    public void RemoveBuffDropUp()
    {
        // Removes all seven drop-up types in one pass. There is no icon refresh here;
        // ClearBuffDropUp adds it.
        buffList.RemoveAll(x => x.StatusType == SlammerStatusTypes.DropUpGenbu || x.StatusType == SlammerStatusTypes.DropUpByakko ||
                                x.StatusType == SlammerStatusTypes.DropUpSeiryu || x.StatusType == SlammerStatusTypes.DropUpSuzaku ||
                                x.StatusType == SlammerStatusTypes.DropUpExplosion || x.StatusType == SlammerStatusTypes.DropUpJammer || x.StatusType == SlammerStatusTypes.DropUpHeal);
    }

    /// <summary>
    /// ドロップ封印効果のデバフを削除
    /// </summary>
    public void RemoveDeBuffDropSealed()
    {
        // Removes all five drop-sealed types in one pass, also without an icon refresh.
        deBuffList.RemoveAll(x => x.StatusType == SlammerStatusTypes.DropSealedHeal || x.StatusType == SlammerStatusTypes.DropSealedGenbu || 
                                  x.StatusType == SlammerStatusTypes.DropSealedByakko || x.StatusType == SlammerStatusTypes.DropSealedSeiryu || x.StatusType == SlammerStatusTypes.DropSealedSuzaku);
    }

    /// <summary>
    /// 防御属性補正つける
    /// </summary>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    /// <param name="attr">属性（属性Noから攻撃属性をつける）-1で全て</param>
    public void AddBuffDefenceAtrribute(float value, int turn, int attr)
    {
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        // A specific attr adds a single entry. An attr of -1 expands to four entries for
        // attributes 0 to 3, added in one AddBuffs call so the effect plays and the icon refreshes
        // once.
        if (attr != -1)
        {
            AddBuff(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, attr));
        }
        else
        {
            List<SlammerStatus> buffs = new List<SlammerStatus>();
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 0));
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 1));
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 2));
            buffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 3));
            AddBuffs(buffs);
        }
    }

    /// <summary>
    /// バフ(反射用)
    /// </summary>
    /// <param name="buff">バフ</param>
    /// <param name="disableInvalid">無効化無視</param>
    private void AddBuff(SlammerStatus buff, bool disableInvalid = false)
    {
        // BuffInvalid blocks every buff unless disableInvalid is set. This check runs before the
        // null and Effective checks.
        if (IsBuffInvalid() && !disableInvalid)
        {
            return;
        }

        if (buff == null || buff.Effective == false)
        {
            return;
        }

        // The effect plays once the buff has passed both checks, before any offsetting.
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusUpEffect(CenterPosition);
        
        // A new buff first removes matching debuffs, so opposite effects cancel instead of
        // coexisting. The buff is still added, and existing buffs of the same type are kept
        // alongside it.
        OffSetDeBuff(buff);

        this.buffList.Add(buff);

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// バフのリストを付ける
    /// </summary>
    /// <param name="buffs">バフのリスト</param>
    /// <param name="disableInvalid"> 無効化無視</param>
    public void AddBuffs(List<SlammerStatus> buffs, bool disableInvalid = false)
    {
        if (IsBuffInvalid() && !disableInvalid)
        {
            return;
        }

        if (buffs == null)
        {
            return;
        }

        // The effect plays once for the whole list, even if every entry is then skipped.
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusUpEffect(CenterPosition);

        foreach (SlammerStatus buff in buffs)
        {
            if (buff.Effective == false)
            {
                continue;
            }

            // Entries with neither a correction value nor a correction count are skipped.
            // AddDebuffs checks only the value.
            if (buff.CorrectionValue == 0f && buff.CorrectionCount == 0)
            {
                continue;
            }

            OffSetDeBuff(buff);

            this.buffList.Add(buff);
        }

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 時間切れて効果ないバフの削除
    /// </summary>
    private void RemoveBuff()
    {
        // Drops expired buffs. The icon refresh happens only when something was removed.
        if (buffList.RemoveAll(x => x.Effective == false) > 0)
        {
            if (battleIcon)
            {
                battleIcon.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// デバフと相殺するかどうかをチェックする
    /// </summary>
    /// <param name="deBuff"></param>
    private void OffSetBuff(SlammerStatus deBuff)
    {
        // A null debuff removes nothing and returns at once.
        if (deBuff == null)
        {
            return;
        }

        // 補正ありはタイプ、補正内容が両方あっているもの
        if (deBuff.StatusType == SlammerStatusTypes.AttackAttribute || deBuff.StatusType == SlammerStatusTypes.DefenceAttribute)
        {
            // Example: a DefenceAttribute debuff for attribute 1 removes only DefenceAttribute
            // buffs for attribute 1, while a type without attribute correction removes every buff
            // of that type whatever its value.
            buffList.RemoveAll(x => x.StatusType == deBuff.StatusType && x.AttackAttribute == deBuff.AttackAttribute);
        }
        else
        {
            // 補正なしはタイプのみ
            buffList.RemoveAll(x => x.StatusType == deBuff.StatusType);
        }
    }

    /// <summary>
    /// バフ無視でデバフつける
    /// </summary>
    /// <param name="statusType">効果タイプ</param>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    public void AddDebuffForce(SlammerStatusTypes statusType, float value, int turn)
    {
        // Non-positive turns and a zero value are refused. The true flag skips the DebuffInvalid
        // check.
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        AddDebuff(new SlammerStatus(statusType, value, turn), true);
    }

    /// <summary>
    /// デバフつける
    /// </summary>
    /// <param name="statusType">効果タイプ</param>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    public void AddDebuff(SlammerStatusTypes statusType, float value, int turn)
    {
        // Same checks as AddDebuffForce, but a DebuffInvalid buff still blocks this debuff.
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        AddDebuff(new SlammerStatus(statusType, value, turn));
    }

    /// <summary>
    /// 攻撃属性補正つける
    /// </summary>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    /// <param name="attr">属性（属性Noから攻撃属性をつける）-1で全て</param>
    public void AddDebuffAttackAtrribute(float value, int turn, int attr)
    {
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        // Same filter as AddBuffAttackAtrribute: the debuff applies only for the player's own
        // attribute or -1, and it stores the player's attribute.
        if (this.PlayerAttribute != attr && attr != -1)
        {
            return;
        }

        // Passes PlayerAttribute, so OffSetBuff removes only the attack-attribute buff for this
        // player's attribute.
        AddDebuff(new SlammerStatus(SlammerStatusTypes.AttackAttribute, value, turn, this.PlayerAttribute));
    }

    /// <summary>
    /// 防御属性補正つける
    /// </summary>
    /// <param name="value">効果値</param>
    /// <param name="turn">ターン</param>
    /// <param name="attr">属性（属性Noから攻撃属性をつける）-1で全て</param>
    public void AddDebuffDefenceAtrribute(float value, int turn, int attr)
    {
        if (turn <= 0 || value == 0f)
        {
            return;
        }

        // A single attr adds one entry. An attr of -1 adds four debuffs, one for each of
        // attributes 0 to 3, in a single AddDebuffs call.
        if (attr != -1)
        {
            AddDebuff(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, attr));
        }
        else
        {
            List<SlammerStatus> debuffs = new List<SlammerStatus>();
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 0));
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 1));
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 2));
            debuffs.Add(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, 3));
            AddDebuffs(debuffs);
        }
    }

    /// <summary>
    /// デバフ(反射用)
    /// </summary>
    /// <param name="debuff">デバフ</param>
    /// <param name="disableInvalid">無効化無視</param>
    private void AddDebuff(SlammerStatus debuff, bool disableInvalid = false)
    {
        // A DebuffInvalid buff blocks the debuff unless disableInvalid is set. It is checked
        // before null, so the order matters only for which early return is taken.
        if (IsDeBuffInvalid() && !disableInvalid)
        {
            return;
        }

        if (debuff == null || debuff.Effective == false)
        {
            return;
        }

        // The status-down effect plays before matching buffs are removed and the debuff is
        // appended.
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusDownEffect(CenterPosition);

        // Matching buffs are removed first, so a debuff cancels its opposite buff but still takes
        // effect itself.
        OffSetBuff(debuff);

        this.deBuffList.Add(debuff);

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// デバフのリストを付ける
    /// </summary>
    /// <param name="debuffs">デバフのリスト</param>
    /// <param name="disableInvalid"> 無効化無視</param>
    public void AddDebuffs(List<SlammerStatus> debuffs, bool disableInvalid = false)
    {
        if (IsDeBuffInvalid() && !disableInvalid)
        {
            return;
        }

        if (debuffs == null)
        {
            return;
        }

        // The effect plays once for the whole list, even when every entry is skipped.
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusDownEffect(CenterPosition);

        foreach (SlammerStatus buff in debuffs)
        {
            if (buff.Effective == false)
            {
                continue;
            }

            // Entries with a zero correction value are skipped even if they carry a count, unlike
            // AddBuffs.
            if (buff.CorrectionValue == 0f)
            {
                continue;
            }

            OffSetBuff(buff);

            this.deBuffList.Add(buff);
        }

        if (battleIcon)
        {
            battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 時間切れて効果ないデバフの削除
    /// </summary>
    private void RemoveDebuff()
    {
        // Drops expired debuffs. The icon refresh happens only when something was removed.
        if (deBuffList.RemoveAll(x => x.Effective == false) > 0)
        {
            if (battleIcon)
            {
                battleIcon.UpdateStatus(this);
            }
        }
    }

    /// <summary>
    /// バフと相殺するかどうかをチェックする
    /// </summary>
    /// <param name="buff"></param>
    private void OffSetDeBuff(SlammerStatus buff)
    {
        // Mirror of OffSetBuff: a null buff removes nothing.
        if (buff == null)
        {
            return;
        }

        // 補正ありはタイプ、補正内容が両方あっているもの
        if (buff.StatusType == SlammerStatusTypes.AttackAttribute || buff.StatusType == SlammerStatusTypes.DefenceAttribute)
        {
            // Attribute-corrected types remove only debuffs for the same attribute. Example: a
            // DefenceAttribute buff for attribute 3 leaves DefenceAttribute debuffs for attributes
            // 0 to 2 in place.
            deBuffList.RemoveAll(x => x.StatusType == buff.StatusType && x.AttackAttribute == buff.AttackAttribute);
        }
        else
        {
            // 補正なしはタイプのみ
            deBuffList.RemoveAll(x => x.StatusType == buff.StatusType);
        }
    }

    /// <summary>
    /// 状態異常のリセット
    /// </summary>
    public void ResetStatus()
    {
        // counterTurn is not touched here; ResetCounter and ClearBuff handle counters.
        this.poisonTurn = 0;
        this.paralysisTurn = 0;
        this.skillSealedTurn = 0;
        this.zombieTurn = 0;

        // One icon refresh covers all four cleared counters.
        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 毒リセット
    /// </summary>
    public void ResetPoison()
    {
        // Returns early without an icon refresh when the player is not poisoned. poisonLevel keeps
        // its old value, and only the turn count governs IsPoison.
        if (this.IsPoison == false)
        {
            return;
        }

        this.poisonTurn = 0;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 麻痺リセット
    /// </summary>
    public void ResetParalysis()
    {
        // Zeroes paralysis only when it is active, refreshing the icon only in that case.
        if (this.IsParalysis == false)
        {
            return;
        }

        this.paralysisTurn = 0;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// スキル封印リセット
    /// </summary>
    public void ResetSkillSealed()
    {
        // Does nothing when no seal is active.
        if (this.IsSkillSealed == false)
        {
            return;
        }

        this.skillSealedTurn = 0;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
            // The skill count is redrawn as well, since the icon shows the sealed state together
            // with the count.
            this.battleIcon.SetSkillCountNoAnimation(SkillTurnCount, IsSkillSealed);
        }
    }

    /// <summary>
    /// ゾンビリセット
    /// </summary>
    public void ResetZombie()
    {
        // Zeroes zombie turns only when they are active.
        if (this.IsZombie == false)
        {
            return;
        }

        this.zombieTurn = 0;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 毒
    /// </summary>
    /// <param name="poisonType">毒の種類</param>
    /// <param name="turn">継続ターン</param>
    public bool Poison(PoisonTypes poisonType, int turn)
    {
        // A poison type with a lower enum value than the active one is refused, and an equal type
        // replaces it only with more turns. Example: with Level2 active for 3 turns, a Level2 for
        // 2 turns is refused and a Level2 for 4 turns is accepted.
        if (IsPoison && poisonType < PoisonLevel)
        {
            return false;
        }

        if (IsPoison && poisonType == PoisonLevel && turn <= PoisonTurn)
        {
            return false;
        }

        // Checked after the comparisons, so a non-positive turn is refused even when the player is
        // not poisoned.
        if (turn <= 0)
        {
            return false;
        }

        // Level and turns are replaced together, so a stronger poison with fewer turns shortens
        // the remaining duration.
        poisonLevel = poisonType;
        this.poisonTurn = turn;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }

        return true;
    }

    /// <summary>
    /// 麻痺
    /// </summary>
    /// <param name="turn">継続ターン</param>
    public bool Paralysis(int turn)
    {
        // Only a longer duration replaces an active paralysis. Example: with 2 turns left, a new 2
        // is refused and a 3 is accepted. Returns true only when applied.
        if (IsParalysis && turn <= ParalysisTurn)
        {
            return false;
        }

        if (turn <= 0)
        {
            return false;
        }

        this.paralysisTurn = turn;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }

        return true;
    }

    /// <summary>
    /// スキル封印
    /// </summary>
    /// <param name="turn">継続ターン</param>
    public bool SkillSealed(int turn)
    {
        // Same rule as Paralysis: an active seal is replaced only by a longer one, and
        // non-positive turns are refused.
        if (IsSkillSealed && turn <= SkillSealedTurn)
        {
            return false;
        }

        if (turn <= 0)
        {
            return false;
        }

        this.skillSealedTurn = turn;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
            // The gauge is redrawn without animation so the icon shows the new sealed state.
            this.battleIcon.SetSkillCountNoAnimation(SkillTurnCount, IsSkillSealed);
        }

        return true;
    }

    /// <summary>
    /// ゾンビ
    /// </summary>
    /// <param name="turn">継続ターン</param>
    public bool Zombie(int turn)
    {
        // Replaced only by a longer duration, with the icon updated on success.
        if (IsZombie && turn <= ZombieTurn)
        {
            return false;
        }

        if (turn <= 0)
        {
            return false;
        }

        this.zombieTurn = turn;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }

        return true;
    }
    
    /// <summary>
    /// カウンター
    /// </summary>
    /// <param name="turn">継続ターン</param>
    public bool Counter(int turn)
    {
        // バフ効果無効の場合は効果無効
        if (IsBuffInvalid())
        {
            // An active BuffInvalid debuff blocks counters just like other buffs, so this returns
            // false without any effect.
            return false;
        }

        // Only a longer duration replaces an active counter. Example: with 2 turns left, a new 2
        // is refused.
        if (IsCounter && turn <= CounterTurn)
        {
            return false;
        }

        if (turn <= 0)
        {
            return false;
        }

        this.counterTurn = turn;

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }

        // The counter effect plays only on success, after the icon update.
        Singleton<NLParticleManager>.Instance.GenerateBuffCounterEffect(CenterPosition);

        return true;
    }

    /// <summary>
    /// カウンター実行時
    /// </summary>
    /// <returns></returns>
    public List<int> AttackCounter()
    {
        // Returns a fresh list of the recorded enemy numbers and clears the record, so each
        // trigger is consumed once. When no counter fired, it returns an empty list and still
        // clears any entries.
        List<int> battleList = new List<int>();

        if (!IsAttackCounter)
        {
            attackCounterEnemyList.Clear();
            return battleList;
        }

        battleList.AddRange(attackCounterEnemyList);
        
        isAttackCounter = false;
        attackCounterEnemyList.Clear();

        return battleList;
    }

    /// <summary>
    /// カウンターリセット
    /// </summary>
    public void ResetCounter(bool updateStatus = true)
    {
        // Also clears any pending trigger, so an AttackCounter call afterward returns empty.
        // ClearBuff passes false to defer the icon refresh.
        counterTurn = 0;

        isAttackCounter = false;
        attackCounterEnemyList.Clear();

        if (this.battleIcon && updateStatus)
        {
            this.battleIcon.UpdateStatus(this);
        }
    }

    /// <summary>
    /// 特別カウンターの確認
    /// </summary>
    /// <returns></returns>
    public List<int> AttackSpecialCounter()
    {
        // Same consume-once behavior as AttackCounter, using the special counter's own record.
        List<int> battleList = new List<int>();

        if (!IsAttackSpecialCounter)
        {
            attackSpecialCounterEnemyList.Clear();
            return battleList;
        }

        battleList.AddRange(attackSpecialCounterEnemyList);

        isAttackSpecialCounter = false;
        attackSpecialCounterEnemyList.Clear();

        return battleList;
    }

    /// <summary>
    /// 特別カウンター取得
    /// </summary>
    /// <returns></returns>
    public List<PlayerSpecialCounter> GetSpecialCounter()
    {
        // Returns a shallow copy, so callers can iterate while the internal list changes; the
        // counter objects themselves are shared.
        return new List<PlayerSpecialCounter>(specialCounterList);
    }
    
    /// <summary>
    /// 特別カウンター追加
    /// </summary>
    /// <param name="counter">特別カウンター</param>
    public bool AddSpecialCounter(PlayerSpecialCounter counter)
    {
        // バフ効果無効の場合は効果無効
        if (IsBuffInvalid())
        {
            // An active BuffInvalid debuff blocks special counters too.
            return false;
        }

        if (counter == null || counter.Effective == false)
        {
            return false;
        }

        // Keeps one entry per CounterType. An existing entry is replaced only by a longer
        // EffectiveTurn, but the method still returns true and plays the effect when the new
        // counter is discarded.
        PlayerSpecialCounter hitCounter = specialCounterList.Find(x => x.CounterType == counter.CounterType);
        if (hitCounter == null)
        {
            specialCounterList.Add(counter);
        }
        else if (hitCounter.EffectiveTurn < counter.EffectiveTurn)
        {
            specialCounterList.Remove(hitCounter);
            specialCounterList.Add(counter);
        }

        if (this.battleIcon)
        {
            this.battleIcon.UpdateStatus(this);
        }

        Singleton<NLParticleManager>.Instance.GenerateBuffCounterEffect(CenterPosition);

        return true;
    }

    /// <summary>
    /// 特別カウンターリセット
    /// </summary>
    public void ResetSpecialCounter(bool updateStatus = true)
    {
        // Clears the entries, the trigger flag and the recorded enemies together.
        isAttackSpecialCounter = false;
        specialCounterList.Clear();
        attackSpecialCounterEnemyList.Clear();

        if (this.battleIcon && updateStatus)
        {
            this.battleIcon.UpdateStatus(this);
        }
    }

    #endregion

    /// <summary>
    /// Tap Voice
    /// </summary>
    public void VoiceTap()
    {
        // The names stay null until Init sets them, so calls made before Init play nothing.
        if (!string.IsNullOrEmpty(tapVoiceName))
        {
            Singleton<NLSoundManager>.Instance.PlayVoice(tapVoiceName, false);
        }
    }

    /// <summary>
    /// Damage Voice
    /// </summary>
    public void VoiceDamage()
    {
        // Called from Damage(int) for every hit and poison tick that gets through while active.
        if (!string.IsNullOrEmpty(damageVoiceName))
        {
            Singleton<NLSoundManager>.Instance.PlayVoice(damageVoiceName, false);
        }
    }

    /// <summary>
    /// Skill Voice
    /// </summary>
    public void VoiceSkill()
    {
        // Same guard as the other voices, so it is silent before Init.
        if (!string.IsNullOrEmpty(skillVoiceName))
        {
            Singleton<NLSoundManager>.Instance.PlayVoice(skillVoiceName, false);
        }
    }

    /// <summary>
    /// バフ攻撃表示
    /// </summary>
    public void ShowBuffAttack()
    {
        // Forwards to the icon when one exists; otherwise nothing happens.
        if (battleIcon)
        {
            battleIcon.ShowBuffAttack();
        }
    }

    /// <summary>
    /// Reuses the generic status-up effect at the center point.
    /// </summary>
    public void ShowAttackGaugeUpEffect()
    {
        Singleton<NLParticleManager>.Instance.GenerateBuffStatusUpEffect(CenterPosition);
    }

    /// <summary>
    /// 実際の攻撃表示
    /// </summary>
    /// <param name="targets">ターゲットリスト</param>
    /// <returns></returns>
    public IEnumerator AttackDamageAction(List<PlayerAttackDamageInfo> targets)
    {
        // Returns at once for an empty target list, before the icon switches to the offensive
        // position.
        if (targets == null || targets.Count == 0)
        {
            yield break;
        }

        OffensivePosition();

        // A single camera shake covers all targets in this call.
        Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.15f, 0.05f);

        foreach (PlayerAttackDamageInfo targetInfo in targets)
        {
            // Entries with a missing target or damage info are skipped without stopping the loop.
            var target = targetInfo.Target;
            var damageInfo = targetInfo.DamageInfo;

            // 対象が見つからなかったいない場合
            if (target == null || damageInfo == null)
            {
                continue;
            }

            // Skill-damage immunity zeroes non-counter hits before the shield. The shield call's
            // return value then becomes the damage, and it is written back into the shared damage
            // info.
            if (!damageInfo.IsCounter && target.IsSkillDamageInvalid())
            {
                damageInfo.Damage = 0;
            }

            if (target.IsShield)
            {
                damageInfo.Damage = target.DamageShield(damageInfo.Damage);

                Singleton<NLParticleManager>.Instance.GenerateShieldDamageEffect(target.CenterPosition);
            }

            // Damage text is jittered around the target center, by up to 0.4 in x for bosses and
            // 0.2 otherwise, and by up to 0.3 in y for both. This spreads repeated numbers apart;
            // z comes from the front particle canvas.
            var damagePosition = target.CenterPosition;
            if (target.IsBoss)
            {
                damagePosition = new Vector3(target.CenterPosition.x + Random.Range(-0.4f, 0.4f), target.CenterPosition.y + Random.Range(-0.3f, 0.3f), Singleton<BattleBridgeManager>.Instance.Canvas_FrontParticle.position.z);
            }
            else
            {
                damagePosition = new Vector3(target.CenterPosition.x + Random.Range(-0.2f, 0.2f), target.CenterPosition.y + Random.Range(-0.3f, 0.3f), Singleton<BattleBridgeManager>.Instance.Canvas_FrontParticle.position.z);
            }

            // ダメージと特攻表示
            Singleton<NLParticleManager>.Instance.GenerateDamageBmpText(damageInfo, damagePosition);

            // Bonus hits lift the logo 0.5 above the number and show a weak or strong logo. Any
            // other attribute type gets no logo but still plays the bonus sound.
            if (damageInfo.IsBonusAttack)
            {
                damagePosition.y += 0.5f;
                if (damageInfo.DamageAttributeType == DamageAttributeTypes.Weak)
                {
                    Singleton<NLParticleManager>.Instance.GenerateWeakDamageLogoEffect(damagePosition);
                }
                else if (damageInfo.DamageAttributeType == DamageAttributeTypes.Strong)
                {
                    Singleton<NLParticleManager>.Instance.GenerateStrongDamageLogoEffect(damagePosition);
                }

                // 攻撃SE（特攻の場合はSEを変える）
                Singleton<NLSoundManager>.Instance.PlayBattleSE("btl_se_bonusdmg", false);
            }
            else
            {
                // 攻撃SE
                Singleton<NLSoundManager>.Instance.PlayBattleSE("se_direct", false);
            }

            // 攻撃モーション
            target.SkillDamage(damageInfo, this.PlayerNo);
        }

        // ダメージ表示時間だけ待機
        yield return new WaitForSeconds(0.4f);

        // 攻撃モード解除
        DeffensivePosition();
    }

    /// <summary>
    /// 必殺技の攻撃と状態異常攻撃表示
    /// </summary>
    /// <param name="targets">ターゲットリスト</param>
    /// <returns></returns>
    public IEnumerator StatusAttackDamageAction(List<PlayerStatusAttackDamageInfo> targets)
    {
        // isHit is yielded as the final value, so a caller that runs this coroutine can read
        // Current to learn whether any poison or paralysis landed. The empty case yields false at
        // once.
        bool isHit = false;

        if (targets == null || targets.Count == 0)
        {
            // The empty case still yields isHit before stopping, so a caller reading Current gets
            // false rather than a leftover value.
            yield return isHit;
            yield break;
        }

        OffensivePosition();

        // The same single camera shake as AttackDamageAction, played once before all targets.
        Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.15f, 0.05f);

        foreach (PlayerStatusAttackDamageInfo targetInfo in targets)
        {
            var target = targetInfo.Target;
            var statusAttackInfo = targetInfo.DamageInfo;

            // 対象が見つからなかったいない場合
            if (target == null || statusAttackInfo == null)
            {
                continue;
            }

            // ダメージがあった場合
            if (statusAttackInfo.DamageInfo != null)
            {
                var damagePosition = target.CenterPosition;
                AttackDamageInfo damageInfo = statusAttackInfo.DamageInfo;

                // The same immunity and shield rules as AttackDamageAction apply to the damage
                // part of a status attack.
                if (!damageInfo.IsCounter && target.IsSkillDamageInvalid())
                {
                    damageInfo.Damage = 0;
                }

                if (target.IsShield)
                {
                    damageInfo.Damage = target.DamageShield(damageInfo.Damage);

                    Singleton<NLParticleManager>.Instance.GenerateShieldDamageEffect(target.CenterPosition);
                }

                if (target.IsBoss)
                {
                    damagePosition = new Vector3(target.CenterPosition.x + Random.Range(-0.4f, 0.4f), target.CenterPosition.y + Random.Range(-0.3f, 0.3f), Singleton<BattleBridgeManager>.Instance.Canvas_FrontParticle.position.z);
                }
                else
                {
                    damagePosition = new Vector3(target.CenterPosition.x + Random.Range(-0.2f, 0.2f), target.CenterPosition.y + Random.Range(-0.3f, 0.3f), Singleton<BattleBridgeManager>.Instance.Canvas_FrontParticle.position.z);
                }

                // ダメージと弱点有利ロゴ表示
                Singleton<NLParticleManager>.Instance.GenerateDamageBmpText(statusAttackInfo.DamageInfo, damagePosition);

                if (damageInfo.IsBonusAttack)
                {
                    damagePosition.y += 0.5f;
                    if (damageInfo.DamageAttributeType == DamageAttributeTypes.Weak)
                    {
                        Singleton<NLParticleManager>.Instance.GenerateWeakDamageLogoEffect(damagePosition);
                    }
                    else if (damageInfo.DamageAttributeType == DamageAttributeTypes.Strong)
                    {
                        Singleton<NLParticleManager>.Instance.GenerateStrongDamageLogoEffect(damagePosition);
                    }
                }

                // Unlike AttackDamageAction, no hit sound is played here.
                target.SkillDamage(damageInfo, this.PlayerNo);
            }

            // 毒
            if (statusAttackInfo.CheckPoison())
            {
                // isHit is set whenever CheckPoison passes; the return value of target.Poison is
                // not read.
                target.Poison(statusAttackInfo.PoisonType, statusAttackInfo.PoisonTurn);
                isHit = true;

                // エフェクトとSE
                Singleton<NLParticleManager>.Instance.GeneratePoisonEffect(target.CenterPosition);

                // 状態異常待機
                yield return new WaitForSeconds(1f);
            }

            // 麻痺
            if (statusAttackInfo.CheckParalysis())
            {
                // Paralysis follows poison for the same target, so a target hit by both waits two
                // seconds in total.
                target.Paralysis(statusAttackInfo.ParalysisTurn);
                isHit = true;

                // エフェクトとSE
                Singleton<NLParticleManager>.Instance.GenerateParalysisEffect(target.CenterPosition);

                // 状態異常待機
                yield return new WaitForSeconds(1f);
            }
        }

        // ダメージ表示時間だけ待機
        yield return new WaitForSeconds(0.4f);

        // 攻撃モード解除
        DeffensivePosition();

        // Yielded after the final pause and the return to the defensive position, so Current holds
        // the hit result once the coroutine ends.
        yield return isHit;
    }
}
