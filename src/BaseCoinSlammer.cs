/*
 * Runs one coin-like battle piece: a spin count that keeps it face up while above zero, the status
 * effects flame, frozen, decay, parasite and lock-on, and its reaction to hits. Each attack method
 * checks guards, predicts whether the hit flips the piece and starts a coroutine. The coroutine
 * applies Spin, waits briefly, then stores a direction and sets a pending-force flag. FixedUpdate
 * uses that flag to push the rigidbody and start a spin that Update animates. Once the body
 * settles, FixedUpdate either squares the piece face up or runs Reverse, which hands it to
 * CoinSlammerManager and raises removeHandler. InitSlammer must run before Appear, and isActive
 * gates nearly every action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(Rigidbody))]
public class BaseCoinSlammer : MonoBehaviour
{
    #region Delegate

    public delegate void SpinHandler(int spin);
    public delegate void RemoveHandler(BaseCoinSlammer slammer);
    public delegate void DeadHandler(BaseCoinSlammer slammer);

    /// <summary>
    /// Spin raises spinHandler with the count it was asked to remove. Reverse raises removeHandler
    /// after the manager's wait ends. The explosion and range coroutines raise deadHandler when the
    /// piece ended dead. SlammerDestroy sets all three to null before destroying the object.
    /// </summary>
    public virtual event SpinHandler spinHandler;
    public virtual event RemoveHandler removeHandler;
    public virtual event DeadHandler deadHandler;

    #endregion

    #region Member

    /// <summary>
    /// Prefab that GenerateSlammerSpin instantiates under the slammer info canvas; when it is null
    /// that method returns null and no spin display is built.
    /// </summary>
    [SerializeField]
    private GameObject Prefab_SlammerSpin;
    /// <summary>
    /// Horizontal scale for the normalized direction pointing away from the attacker. Example:
    /// attacker due west gives direction (1,0,0), and with directUpForce replacing y the velocity
    /// change is (18,20,0).
    /// </summary>
    [SerializeField]
    protected float directForce = 18.0f;
    [SerializeField]
    protected float directUpForce = 20.0f;
    [SerializeField]
    protected float rangeForce = 2.0f;
    /// <summary>
    /// Range hits use these with ForceMode.Impulse, so unlike direct hits the resulting speed
    /// depends on the rigidbody mass.
    /// </summary>
    [SerializeField]
    protected float rangeUpForce = 14.0f;
    /// <summary>
    /// Total degrees of showy spin after a direct hit, counted down by Update at 60 per frame: 1800
    /// takes 30 frames (5 turns) face up, 1980 takes 33 frames (5.5 turns) face down. The final
    /// orientation is snapped afterwards either way.
    /// </summary>
    [SerializeField]
    protected float directObverseRotateValue = 1800.0f;
    [SerializeField]
    protected float directReverseRotateValue = 1980.0f;

    /// <summary>
    /// Lifecycle flags: InitSlammer clears all three and Appear or QuickAppear sets isActive. The
    /// absorption and change paths set isDead and isClean together, while Reverse sets isClean only
    /// after its wait.
    /// </summary>
    protected bool isActive = false;
    protected bool isDead = false;
    protected bool isClean = false;

    protected MeshRenderer meshRenderer;
    protected MeshCollider meshCollider;
    protected Rigidbody slammerBody;

    /// <summary>
    /// isMoving is driven through SetMoving. isProcessing is set when an attack coroutine starts
    /// and cleared when the piece settles face up, when Reverse finishes, or by Disappear and the
    /// Finish methods.
    /// </summary>
    protected bool isMoving = false;
    protected bool isProcessing = false;
    /// <summary>
    /// Filled from the attacker's PlayerNo when Spin kills the piece, or copied from the attacking
    /// slammer's own MurdererPlayerNo on an explosion.
    /// </summary>
    protected int murdererPlayerNo = 0;
    protected CoinSlammerTypes coinSlammerType;
    protected PointGaugeActionTypes gaugeActionType = PointGaugeActionTypes.None;
    /// <summary>
    /// Stays 1 until InitSlammer sets the real count. Spin clamps it at 0, and IsObverse reads it
    /// as face up while it is above 0.
    /// </summary>
    protected int spinCount = 1;
    protected int maxSpinCount = 0;
    protected int gaugePoint = 0;
    protected bool isBase = false;
    protected int attribute = -1;
    protected bool isFlame = false;
    protected bool isFrozen = false;
    protected bool isDecay = false;
    /// <summary>
    /// Parasite sets this to 4 and TurnElapsed counts it down, so the effect lasts four TurnElapsed
    /// calls.
    /// </summary>
    protected int parasiteTurn = 0;
    protected bool isParasite = false;
    protected bool isLockOn = false;
    protected GameObject slammerBlow;
    protected GameObject slammerFlame = null;
    protected GameObject slammerFrozen = null;
    protected SlammerSpin slammerSpin = null;
    /// <summary>
    /// InitSlammer builds this by adding one bit for each of six named layers.
    /// </summary>
    protected int layerMask;
    /// <summary>
    /// Remaining degrees of spin. Each Update subtracts rotateVector.x and rotates by that much;
    /// the attack type picks the step (90, 60 or 40).
    /// </summary>
    protected float rotateValue = 0.0f;
    protected Vector3 rotateVector = new Vector3(45.0f, 0.0f, 0.0f);

    /// <summary>
    /// Pending-force flags. The *AttackForce methods set them after a coroutine delay, and the next
    /// FixedUpdate clears each one and applies the matching force, so physics pushes happen in the
    /// physics step.
    /// </summary>
    protected bool isCriticalDirectForce = false;
    protected bool isDirectForce = false;
    protected bool isRangeForce = false;
    protected bool isOutOfForce = false;
    protected Vector3 criticalDirectAttackDirection = Vector3.zero;
    protected Vector3 directAttackDirection = Vector3.zero;
    protected Vector3 rangeAttackDirection = Vector3.zero;
    protected Vector3 outOfDirection = Vector3.zero;

    #endregion

    #region Accessor

    public float DirectForce { get { return directForce; } }
    public float DirectUpForce { get { return directUpForce; } }
    public float RangeForce { get { return rangeForce; } }
    public float RangeUpForce { get { return rangeUpForce; } }

    /// <summary>
    /// 稼働してるかどうか
    /// falseの場合見えていても攻撃されない。
    /// </summary>
    public bool IsActive { get { return isActive; } }

    /// <summary>
    /// 退場したか？
    /// </summary>
    public bool IsDead { get { return isDead; } }

    /// <summary>
    /// 処理終了したか？
    /// 死亡などで退場した際はisDeadがtrueになり、すぐに後始末されるとisCleanがtrueになる。
    /// </summary>
    public bool IsClean { get { return isClean; } }

    /// <summary>
    /// メッシュレンダーラー
    /// </summary>
    public MeshRenderer _MeshRenderer { get { if (meshRenderer == null) meshRenderer = GetComponent<MeshRenderer>(); return meshRenderer; } }

    /// <summary>
    /// メッシュコライダー
    /// </summary>
    public MeshCollider _MeshCollider { get { if (meshCollider == null) meshCollider = GetComponent<MeshCollider>(); return meshCollider; } }

    /// <summary>
    /// 刚体
    /// </summary>
    public Rigidbody _Rigidbody { get { if (slammerBody == null) slammerBody = GetComponent<Rigidbody>(); return slammerBody; } }

    /// <summary>
    /// 見えてるかどうか
    /// </summary>
    public bool IsHide { get { return !_MeshRenderer.enabled; } }
    /// <summary>
    /// Face up means at least one spin remains; Spin taking it to 0 is what flips the piece.
    /// </summary>
    public bool IsObverse { get { return SpinCount > 0; } }
    /// <summary>
    /// 移動しているか
    /// </summary>
    public bool IsMoving { get { return isMoving; } set { isMoving = value; } }
    /// <summary>
    /// 待機しているか
    /// (実際の挙動が止まっているかは別のようです)
    /// </summary>
    public bool IsSleep
    {
        // Counts as asleep when the rigidbody is sleeping, or when its squared speed passes the
        // manager's IsSleepMagnitude test, so a slowly creeping body can already count as settled.
        get
        {
            bool isSleep = true;
            if (!_Rigidbody.IsSleeping())
            {
                if (!Singleton<BattleBridgeManager>.Instance.IsSleepMagnitude(_Rigidbody.velocity.sqrMagnitude))
                {
                    isSleep = false;
                }
            }
            return isSleep;
        }
    }
    /// <summary>
    /// 処理中かどうか
    /// 回転が戻るまで終了しない
    /// IsMovingがtrueならば、IsProcessingがtrueになっている
    /// </summary>
    public bool IsProcessing { get { return isProcessing; } }
    /// <summary>
    /// 自陣に戻された時の殺したプレイヤー番号
    /// </summary>
    public int MurdererPlayerNo { get { return murdererPlayerNo; } }
    public CoinSlammerTypes CoinSlammerType { get { return coinSlammerType; } }
    public PointGaugeActionTypes GaugeActionType { get { return gaugeActionType; } }
    public int SpinCount { get { return spinCount; } }
    public int GaugePoint { get { return gaugePoint; } }
    public bool IsBase { get { return isBase; } }
    /// <summary>
    /// 属性を返します。
    /// モブは-1
    /// </summary>
    public int Attribute { get { return attribute; } }

    /// <summary>
    /// Decay is deliberately left out; only flame, frozen, parasite and lock-on count as abnormal.
    /// </summary>
    public bool IsStatusAbnormal { get { return IsFlame || IsFrozen || IsParasite || IsLockOn; } }
    public bool IsFlame { get { return isFlame; } }
    public bool IsFrozen { get { return isFrozen; } }
    public bool IsDecay { get { return isDecay; } }
    /// <summary>
    /// Decay has been marked but the piece is not yet the Decay type. Update and FixedUpdate check
    /// this first when a spin or move ends and run ChangeDecaySlammer instead of the face-up or
    /// face-down handling.
    /// </summary>
    public bool IsDecayReservation { get { return IsDecay && CoinSlammerType != CoinSlammerTypes.Decay; } }
    public bool IsParasite { get { return isParasite; } }
    public bool IsLockOn { get { return isLockOn; } }

    #endregion

    #region Virtual Method

    /// <summary>
    /// Resets the lifecycle, score and murderer fields and sets the spin count. It leaves the piece
    /// hidden with physics off, so Appear or QuickAppear is needed before it can be seen or hit.
    /// </summary>
    public virtual void InitSlammer(int count, bool isBaseCoin)
    {
        isActive = false;
        isDead = false;
        isClean = false;
        isBase = isBaseCoin;
        murdererPlayerNo = 0;
        gaugePoint = 0;
        attribute = -1;

        spinCount = count;

        // Each term shifts 1 to the layer index returned for that name; the sum gives one mask bit
        // per layer.
        layerMask = (1 << LayerMask.NameToLayer("EnemySlammer"))
            + (1 << LayerMask.NameToLayer("PlayerSlammer"))
            + (1 << LayerMask.NameToLayer("TargetSlammer"))
            + (1 << LayerMask.NameToLayer("Item"))
            + (1 << LayerMask.NameToLayer("MoveSlammer"))
            + (1 << LayerMask.NameToLayer("LightSlammer"));

        HideSlammer();
    }

    /// <summary>
    /// Only flame is carried over. When nothing needs carrying it returns null, which
    /// TransferStatus treats as nothing to apply.
    /// </summary>
    public virtual TransferSlammerStatus GetTransferStatus()
    {
        bool isTransfer = false;
        if (IsFlame)
        {
            isTransfer = true;
        }
        if (isTransfer)
        {
            return new TransferSlammerStatus(isFlame);
        }
        return null;
    }

    /// <summary>
    /// Reapplies flame through Flame, so the usual CanFlame guard still decides whether the
    /// receiving piece actually catches fire.
    /// </summary>
    public virtual void TransferStatus(TransferSlammerStatus status)
    {
        if (status == null) return;
        if (status.IsFlame)
        {
            Flame();
        }
    }

    /// <summary>
    /// ターン進行時のイベント
    /// </summary>
    public virtual void TurnElapsed()
    {
        // Example: after Parasite, parasiteTurn is 4; the calls bring it to 3, 2, 1 and 0, and on
        // the fourth call RepairParasite clears the effect. The clamp to 0 also covers a count
        // that was already 0.
        if (IsParasite)
        {
            parasiteTurn--;
            if (parasiteTurn <= 0)
            {
                parasiteTurn = 0;
                RepairParasite();
            }
        }
    }

    #region StatusEffect

    /// <summary>
    /// Only toggles visibility of existing effect objects and keeps the flags. It does nothing
    /// while inactive. SetMoving and StartDarkStage use it.
    /// </summary>
    protected virtual void HideSlammerStatusEffect()
    {
        if (!IsActive) return;

        if (IsFlame && slammerFlame)
        {
            slammerFlame.SetActive(false);
        }

        if (IsFrozen && slammerFrozen)
        {
            slammerFrozen.SetActive(false);
        }
    }

    protected virtual void ShowSlammerStatusEffect()
    {
        if (!IsActive) return;

        if (IsFlame && slammerFlame)
        {
            slammerFlame.SetActive(true);
        }

        if (IsFrozen && slammerFrozen)
        {
            slammerFrozen.SetActive(true);
        }
    }

    /// <summary>
    /// CanFlame makes flame exclusive with frozen, parasite and lock-on. Any leftover flame object
    /// is destroyed before a new one is spawned at the current position. On a dark stage the new
    /// effect starts hidden until SetMoving or EndDarkStage shows it. Update keeps it positioned
    /// above the piece.
    /// </summary>
    public virtual void Flame()
    {
        if (!CanFlame())
        {
            return;
        }

        isFlame = true;
        if (slammerFlame != null)
        {
            Destroy(slammerFlame);
        }

        Singleton<CoinSlammerManager>.Instance.AddFlameMaterial(_MeshRenderer);
        GameObject targetObject = Singleton<CoinSlammerManager>.Instance.GenerateSlammerFlame(transform.position);
        if (targetObject != null)
        {
            slammerFlame = targetObject;
            if (Singleton<BattleBridgeManager>.Instance.IsDark)
            {
                slammerFlame.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deactivates the effect object only; isFlame and the flame material remain.
    /// </summary>
    public virtual void HideSlammerFlame()
    {
        if (slammerFlame)
        {
            slammerFlame.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes Flame in reverse order. Nulling the field also stops Update from repositioning a
    /// destroyed object.
    /// </summary>
    public virtual void RepairFlame()
    {
        if (!IsFlame)
        {
            return;
        }

        isFlame = false;
        Singleton<CoinSlammerManager>.Instance.RemoveFlameMaterial(_MeshRenderer);
        if (slammerFlame != null)
        {
            Destroy(slammerFlame);
        }
        slammerFlame = null;
    }


    /// <summary>
    /// Besides the status exclusions, Torch and Bucket types can never burn.
    /// </summary>
    public virtual bool CanFlame()
    {
        return !IsFlame
            && !IsFrozen
            && !IsParasite
            && !IsLockOn
            && CoinSlammerType != CoinSlammerTypes.Torch
            && CoinSlammerType != CoinSlammerTypes.Bucket;
    }

    /// <summary>
    /// Same pattern as Flame. While frozen, the attack methods, DrawUpSlammer, BlowOffSlammer and
    /// CanDecay all refuse the piece.
    /// </summary>
    public virtual void Frozen()
    {
        if (!CanFrozen())
        {
            return;
        }

        isFrozen = true;
        if (slammerFrozen != null)
        {
            Destroy(slammerFrozen);
        }

        Singleton<CoinSlammerManager>.Instance.AddFrozenMaterial(_MeshRenderer);
        GameObject targetObject = Singleton<CoinSlammerManager>.Instance.GenerateSlammerFrozen(transform.position);
        if (targetObject != null)
        {
            slammerFrozen = targetObject;
            if (Singleton<BattleBridgeManager>.Instance.IsDark)
            {
                slammerFrozen.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deactivates the effect object only; isFrozen and the frozen material remain.
    /// </summary>
    public virtual void HideSlammerFrozen()
    {
        if (slammerFrozen)
        {
            slammerFrozen.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes Frozen in reverse order and nulls the field so Update stops moving the destroyed
    /// effect.
    /// </summary>
    public virtual void RepairFrozen()
    {
        if (!IsFrozen)
        {
            return;
        }

        isFrozen = false;
        Singleton<CoinSlammerManager>.Instance.RemoveFrozenMaterial(_MeshRenderer);
        if (slammerFrozen != null)
        {
            Destroy(slammerFrozen);
        }
        slammerFrozen = null;
    }

    /// <summary>
    /// Same exclusions as CanFlame, including Torch and Bucket.
    /// </summary>
    public virtual bool CanFrozen()
    {
        return !IsFlame
            && !IsFrozen
            && !IsParasite
            && !IsLockOn
            && CoinSlammerType != CoinSlammerTypes.Torch
            && CoinSlammerType != CoinSlammerTypes.Bucket;
    }

    /// <summary>
    /// Only marks the piece and does not check CanDecay itself. The conversion happens later, when
    /// IsDecayReservation is seen as a spin or move ends.
    /// </summary>
    public virtual void Decay()
    {
        isDecay = true;
    }

    /// <summary>
    /// Decay can be marked only on a live piece that is at rest and not mid-attack, and never on
    /// PoisonGas or Decay types.
    /// </summary>
    public virtual bool CanDecay()
    {
        return !IsDecay
            && !IsDead
            && !IsFrozen
            && !IsParasite
            && !IsMoving
            && !IsProcessing
            && CoinSlammerType != CoinSlammerTypes.PoisonGas
            && CoinSlammerType != CoinSlammerTypes.Decay;
    }

    /// <summary>
    /// Deactivates first, so Update, FixedUpdate and incoming attacks ignore the piece during
    /// conversion. It then waits for the manager's coroutine that changes it to the Decay type
    /// while carrying over transferable status.
    /// </summary>
    public virtual IEnumerator ChangeDecaySlammer()
    {
        isActive = false;
        HideSlammerEffect();
        yield return StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammerTransferStatus(this, CoinSlammerTypes.Decay));
    }

    /// <summary>
    /// Parasite lasts four TurnElapsed calls (see parasiteTurn). It changes only the material and
    /// spawns no effect object.
    /// </summary>
    public virtual void Parasite()
    {
        if (!CanParasite())
        {
            return;
        }

        isParasite = true;
        parasiteTurn = 4;
        Singleton<CoinSlammerManager>.Instance.AddParasiteMaterial(_MeshRenderer);
    }

    /// <summary>
    /// Clearing parasiteTurn too keeps a later Parasite from starting with a stale count.
    /// </summary>
    public virtual void RepairParasite()
    {
        if (!IsParasite)
        {
            return;
        }

        isParasite = false;
        parasiteTurn = 0;
        Singleton<CoinSlammerManager>.Instance.RemoveParasiteMaterial(_MeshRenderer);
    }

    /// <summary>
    /// Unlike flame and frozen, no slammer type is exempt.
    /// </summary>
    public virtual bool CanParasite()
    {
        return !IsFlame
            && !IsFrozen
            && !IsParasite
            && !IsLockOn;
    }

    /// <summary>
    /// No timer applies; only RepairLockOn clears it. While locked on, Flame, Frozen and Parasite
    /// are refused.
    /// </summary>
    public virtual void LockOn()
    {
        if (!CanLockOn())
        {
            return;
        }

        isLockOn = true;
        Singleton<CoinSlammerManager>.Instance.AddLockOnMaterial(_MeshRenderer);
    }

    public virtual void RepairLockOn()
    {
        if (!IsLockOn)
        {
            return;
        }

        isLockOn = false;
        Singleton<CoinSlammerManager>.Instance.RemoveLockOnMaterial(_MeshRenderer);
    }

    /// <summary>
    /// Same exclusions as CanParasite, with no slammer-type exemption.
    /// </summary>
    public virtual bool CanLockOn()
    {
        return !IsFlame
            && !IsFrozen
            && !IsParasite
            && !IsLockOn;
    }

    #endregion

    #region Blow Effect

    /// <summary>
    /// Replacing the blow effect destroys the previous object, so only one stays attached. Update
    /// keeps it one unit above the piece.
    /// </summary>
    public virtual void SetSlammerBlow(GameObject go)
    {
        //赋值前先把当前这个挥舞粒子给肃杀了
        if (slammerBlow)
        {
            Destroy(slammerBlow);
        }

        slammerBlow = go;
    }

    public virtual void ShowSlammerBlow()
    {
        if (slammerBlow)
        {
            slammerBlow.SetActive(true);
        }
    }

    public virtual void HideSlammerBlow()
    {
        if (slammerBlow)
        {
            slammerBlow.SetActive(false);
        }
    }

    /// <summary>
    /// Hides but keeps the effect objects, so ShowSlammerStatusEffect or ShowSlammerBlow can show
    /// them again.
    /// </summary>
    public virtual void HideSlammerEffect()
    {
        HideSlammerFlame();
        HideSlammerFrozen();
        HideSlammerBlow();
    }

    #endregion

    /// <summary>
    /// Moves the piece to spawnHeight and waits one frame before ShowSlammer turns physics on. It
    /// then gives a downward velocity change of 50. isActive is set only after another frame, so
    /// Update, FixedUpdate and attacks ignore the piece while it drops in.
    /// </summary>
    public virtual IEnumerator Appear(float spawnHeight = 20.0f)
    {
        OnCastShadow();
        transform.SetPositionY(spawnHeight);
        yield return new WaitForEndOfFrame();
        ShowSlammer();
        _Rigidbody.AddForce(Vector3.down.normalized * 50.0f, ForceMode.VelocityChange);
        yield return new WaitForEndOfFrame();

        isActive = true;
    }

    /// <summary>
    /// Same steps as Appear but in a single frame, and the piece becomes active immediately.
    /// </summary>
    public virtual IEnumerator QuickAppear(float spawnHeight = 5.0f)
    {
        OnCastShadow();
        transform.SetPositionY(spawnHeight);
        ShowSlammer();
        _Rigidbody.AddForce(Vector3.down.normalized * 50.0f, ForceMode.VelocityChange);
        isActive = true;

        yield break;
    }

    /// <summary>
    /// Removes the spin-count display before the piece is destroyed. Clearing the flags first stops
    /// Update and FixedUpdate from acting on it.
    /// </summary>
    public virtual void Disappear()
    {
        isActive = false;
        isProcessing = false;
        if (slammerSpin)
        {
            slammerSpin.DestroySpinCount();
        }
        SlammerDestroy();
    }

    /// <summary>
    /// スラマー吸収を開始した(エフェクト無し)
    /// </summary>
    public virtual void StartAbsorptionSlammer()
    {
        // Marks the piece dead and clean at once, so it leaves without going through Reverse.
        // isProcessing stays true until FinishAbsorptionSlammer is called.
        isProcessing = true;
        HideSlammerEffect();
        HideSlammer();
        isActive = false;

        isDead = true;
        isClean = true;
    }

    /// <summary>
    /// スラマー吸収を開始した(エフェクトあり)
    /// </summary>
    public virtual void StartAbsorptionSlammerEffect()
    {
        isProcessing = true;
        // The effect spawns one unit above the piece; otherwise this matches
        // StartAbsorptionSlammer.
        Singleton<NLParticleManager>.Instance.GenerateSlammerAbsorptionEffect(new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z));
        HideSlammerEffect();
        HideSlammer();
        isActive = false;

        isDead = true;
        isClean = true;
    }

    /// <summary>
    /// スラマー吸収を完了した。
    /// </summary>
    public virtual void FinishAbsorptionSlammer()
    {
        isProcessing = false;
    }

    /// <summary>
    /// スラマー変化を開始した（エフェクトなし）
    /// </summary>
    public virtual void StartChangeSlammer()
    {
        // Marks the piece dead and clean at once, so it leaves without going through Reverse.
        // isProcessing stays true until FinishChangeSlammer is called.
        isProcessing = true;
        HideSlammerEffect();
        HideSlammer();
        isActive = false;

        isDead = true;
        isClean = true;
    }

    /// <summary>
    /// スラマー変化を開始した（エフェクトあり）
    /// </summary>
    public virtual void StartChangeSlammerEffect()
    {
        isProcessing = true;
        // The effect spawns one unit above the piece; otherwise this matches StartChangeSlammer.
        Singleton<NLParticleManager>.Instance.GenerateSlammerChangeEffect(new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z));
        HideSlammerEffect();
        HideSlammer();
        isActive = false;

        isDead = true;
        isClean = true;
    }

    /// <summary>
    /// スラマー変化を完了した。
    /// </summary>
    public virtual void FinishChangeSlammer()
    {
        isProcessing = false;
    }

    /// <summary>
    /// Hides the piece and turns physics off. Status flags and effects are untouched, and Resume
    /// restores visibility, physics and activity.
    /// </summary>
    public virtual void Pause()
    {
        HideSlammer();
        isActive = false;
    }

    public virtual void Resume()
    {
        ShowSlammer();
        isActive = true;
    }

    /// <summary>
    /// Unsubscribes all listeners first. It then destroys the blow, flame and frozen effect objects
    /// along with the piece's own GameObject.
    /// </summary>
    public virtual void SlammerDestroy()
    {
        spinHandler = null;
        removeHandler = null;
        deadHandler = null;

        if (slammerBlow)
        {
            Destroy(slammerBlow);
        }

        if (slammerFlame)
        {
            Destroy(slammerFlame);
        }

        if (slammerFrozen)
        {
            Destroy(slammerFrozen);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Reading Renderer.material gives this renderer its own material instance, so the texture
    /// change affects only this piece.
    /// </summary>
    public void SetMaterialTexture(Texture tex)
    {
        _MeshRenderer.material.mainTexture = tex;
    }

    /// <summary>
    /// Physics is turned back on together with the renderer, so a shown piece can be hit and moved
    /// again.
    /// </summary>
    public virtual void ShowSlammer()
    {
        EnableRagdoll();
        _MeshRenderer.enabled = true;
        if (slammerSpin)
        {
            slammerSpin.Show();
        }
    }

    /// <summary>
    /// Kinematic with collisions off, a hidden piece neither falls nor gets hit while invisible.
    /// </summary>
    public virtual void HideSlammer()
    {
        _MeshRenderer.enabled = false;
        if (slammerSpin)
        {
            slammerSpin.Hide();
        }
        DisableRagdoll();
    }

    public void OnCastShadow()
    {
        _MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
    }

    public void OffCastShadow()
    {
        _MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
    }

    public void EnableRagdoll()
    {
        _Rigidbody.isKinematic = false;
        _Rigidbody.detectCollisions = true;
    }

    public void DisableRagdoll()
    {
        _Rigidbody.isKinematic = true;
        _Rigidbody.detectCollisions = false;
    }

    /// <summary>
    /// A moving piece goes to layer 18 and shows its status effects even on a dark stage. At rest
    /// it returns to layer 13, and on a dark stage the effects are hidden again.
    /// </summary>
    protected virtual void SetMoving(bool moving)
    {
        IsMoving = moving;
        if (moving)
        {
            gameObject.layer = 18;
            ShowSlammerStatusEffect();
        }
        else
        {
            gameObject.layer = 13;
            if (Singleton<BattleBridgeManager>.Instance.IsDark)
            {
                HideSlammerStatusEffect();
            }
        }
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// The shadow is switched off once the body is asleep; Appear and every force application
    /// switch it back on.
    /// </summary>
    protected virtual void Update()
    {
        if (!IsActive) return;

        if (_MeshRenderer.shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.On && IsSleep)
        {
            OffCastShadow();
        }

        // Example, critical hit face up: 2520 at 90 per frame takes 28 frames. The face-up or
        // face-down result applies when the count reaches 0, which can happen before the body
        // itself settles.
        if (rotateValue > 0.0f)
        {
            rotateValue -= rotateVector.x;
            transform.Rotate(rotateVector);

            // Order matters: a pending decay wins over the face check. A face-down piece snaps
            // upside down and runs Reverse.
            if (rotateValue <= 0.0f)
            {
                if (IsDecayReservation)
                {
                    StartCoroutine(ChangeDecaySlammer());
                    return;
                }
                else if (IsObverse)
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    transform.localRotation = Quaternion.Euler(0, 180, 180);
                    StartCoroutine(Reverse());
                }
            }
        }

        // The effect objects follow the piece each frame at fixed offsets; flame sits higher and
        // slightly forward.
        if (slammerBlow)
        {
            slammerBlow.transform.position = new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z);
        }

        if (slammerFlame)
        {
            slammerFlame.transform.position = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z + 0.45f);
        }

        if (slammerFrozen)
        {
            slammerFrozen.transform.position = new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z);
        }
    }



    /// <summary>
    /// The settle check runs first. A piece flagged as moving that now counts as asleep ends its
    /// move. A face-up piece clears isProcessing. A face-down piece runs Reverse and returns, so no
    /// pending force is applied that step.
    /// </summary>
    protected void FixedUpdate()
    {
        if (!IsActive) return;
        if (IsMoving && IsSleep)
        {
            HideSlammerBlow();
            SetMoving(false);
            if (IsDecayReservation)
            {
                StartCoroutine(ChangeDecaySlammer());
                return;
            }
            else if (IsObverse)
            {
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                isProcessing = false;
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 180, 180);
                StartCoroutine(Reverse());
                return;
            }
        }

        // Each flag is cleared as it is read so the force applies once. Critical and direct hits
        // use VelocityChange, so mass does not matter; range and out-of-bounds hits use Impulse.
        // Out-of-bounds starts no spin animation.
        if (isCriticalDirectForce)
        {
            isCriticalDirectForce = false;
            _Rigidbody.AddForce(criticalDirectAttackDirection, ForceMode.VelocityChange);
            rotateValue = IsObverse ? 2520.0f : 2700.0f;
            rotateVector.x = 90.0f;
            SetMoving(true);
            ShowSlammerBlow();
            OnCastShadow();
        }

        if (isDirectForce)
        {
            isDirectForce = false;
            _Rigidbody.AddForce(directAttackDirection, ForceMode.VelocityChange);
            rotateValue = IsObverse ? directObverseRotateValue : directReverseRotateValue;
            rotateVector.x = 60.0f;
            SetMoving(true);
            ShowSlammerBlow();
            OnCastShadow();
        }

        if (isRangeForce)
        {
            isRangeForce = false;
            _Rigidbody.AddForce(rangeAttackDirection, ForceMode.Impulse);
            rotateValue = IsObverse ? 1080.0f : 1260.0f;
            rotateVector.x = 40.0f;
            SetMoving(true);
            ShowSlammerBlow();
            OnCastShadow();
        }

        if (isOutOfForce)
        {
            isOutOfForce = false;
            _Rigidbody.AddForce(outOfDirection, ForceMode.Impulse);
            SetMoving(true);
            ShowSlammerBlow();
            OnCastShadow();
        }

    }

    /// <summary>
    /// クリティカル直接攻撃
    /// クリティカル直接攻撃をした側が表で、攻撃された側が裏の場合に発動可能。
    /// </summary>
    /// <param name="attackerSlammer">攻撃する側のSlammerComponent</param>
    /// <param name="point">攻撃位置。</param>
    /// <returns>反転したかどうか。</returns>
    public virtual bool CriticalDirectAttack(SlammerComponent attackerSlammer, Vector3 point)
    {
        if (!IsActive) return false;
        if (IsDead) return false;
        if (IsFrozen) return false;
        if (IsParasite) return false;

        if (IsMoving)
        {
            Singleton<NLParticleManager>.Instance.GenerateFlyText("Dodge",
                new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.localScale.z / 2), Color.gray, 35);
            return false;
        }

        int spin = CalculationSpinCount(attackerSlammer, Singleton<CoinSlammerManager>.Instance.DirectAttackCount);
        bool isReverse = CheckReverse(spin);
        StartCoroutine(FireCriticalDirectAttack(attackerSlammer, point, spin));
        return isReverse;
    }

    /// <summary>
    /// Applies the spin at once but pushes after 0.15 s, slightly later than the 0.1 s of the other
    /// attacks.
    /// </summary>
    protected virtual IEnumerator FireCriticalDirectAttack(SlammerComponent attackerSlammer, Vector3 point, int spin)
    {
        isProcessing = true;
        CriticalDirectAttackEffect(point, Vector3.one);
        Spin(attackerSlammer, spin);
        yield return new WaitForSeconds(0.15f);
        CriticalDirectAttackForce(attackerSlammer.transform.position);
    }

    /// <summary>
    /// Flattens the away-from-attacker direction before scaling, so the horizontal speed is always
    /// DirectForce and the vertical speed always DirectUpForce, however far apart the two pieces
    /// are.
    /// </summary>
    protected virtual void CriticalDirectAttackForce(Vector3 attackerPosition)
    {
        criticalDirectAttackDirection = (transform.position - attackerPosition).normalized;
        criticalDirectAttackDirection.y = 0.0f;
        criticalDirectAttackDirection *= DirectForce;
        criticalDirectAttackDirection.y = DirectUpForce;
        isCriticalDirectForce = true;
    }

    /// <summary>
    /// The critical effect is placed at height 5, against 3 for a normal direct hit.
    /// </summary>
    protected virtual void CriticalDirectAttackEffect(Vector3 point, Vector3 scale)
    {
        Vector3 position = new Vector3(point.x, 5.0f, point.z);
        Singleton<NLParticleManager>.Instance.GenerateDirectAttackEffect(position);
    }

    /// <summary>
    /// 直接攻撃
    /// 直接攻撃をした側が表で、攻撃された側が裏の場合に発動可能。
    /// </summary>
    /// <param name="attackerSlammer">攻撃する側のSlammerComponent</param>
    /// <returns>反転したかどうか。</returns>
    public virtual bool DirectAttack(SlammerComponent attackerSlammer, Vector3 point)
    {
        // Same guards and dodge as CriticalDirectAttack. Example: spinCount 2 and
        // DirectAttackCount 1 give 2 - 1 = 1, so it returns false.
        if (!IsActive) return false;
        if (IsDead) return false;
        if (IsFrozen) return false;
        if (IsParasite) return false;

        if (IsMoving)
        {
            Singleton<NLParticleManager>.Instance.GenerateFlyText("Dodge",
                new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.localScale.z / 2), Color.gray, 35);
            return false;
        }

        int spin = CalculationSpinCount(attackerSlammer, Singleton<CoinSlammerManager>.Instance.DirectAttackCount);
        bool isReverse = CheckReverse(spin);
        StartCoroutine(FireDirectAttack(attackerSlammer, point, spin));
        return isReverse;
    }

    /// <summary>
    /// Pushes after 0.1 s; FixedUpdate then starts the spin using directObverseRotateValue or
    /// directReverseRotateValue.
    /// </summary>
    protected virtual IEnumerator FireDirectAttack(SlammerComponent attackerSlammer, Vector3 point, int spin)
    {
        isProcessing = true;
        DirectAttackEffect(point, Vector3.one);
        Spin(attackerSlammer, spin);
        yield return new WaitForSeconds(0.1f);
        DirectAttackForce(attackerSlammer.transform.position);
    }

    /// <summary>
    /// Stores a velocity-change vector and raises isDirectForce for the next FixedUpdate.
    /// ExplosionRangeAttack reuses it.
    /// </summary>
    protected virtual void DirectAttackForce(Vector3 attackerPosition)
    {
        directAttackDirection = (transform.position - attackerPosition).normalized;
        directAttackDirection.y = 0.0f;
        directAttackDirection *= DirectForce;
        directAttackDirection.y = DirectUpForce;
        isDirectForce = true;
    }

    /// <summary>
    /// The effect appears above the hit point at height 3.
    /// </summary>
    protected virtual void DirectAttackEffect(Vector3 point, Vector3 scale)
    {
        Vector3 position = new Vector3(point.x, 3.0f, point.z);
        Singleton<NLParticleManager>.Instance.GenerateDirectAttackEffect(position);
    }

    /// <summary>
    /// Kills outright with no spin calculation and no dodge text; Jammer types are immune. The kill
    /// is credited to whichever player the attacking slammer records as its own murderer.
    /// </summary>
    public virtual bool ExplosionRangeAttack(BaseCoinSlammer attackerCoinSlammer)
    {
        if (!IsActive) return false;
        if (IsFrozen) return false;
        if (IsParasite) return false;
        if (IsMoving) return false;
        if (IsDead) return false;
        if (CoinSlammerType == CoinSlammerTypes.Jammer) return false;

        murdererPlayerNo = attackerCoinSlammer.MurdererPlayerNo;
        spinCount = 0;
        isDead = true;
        StartCoroutine(FireExplosionRangeAttack(attackerCoinSlammer));
        return true;
    }

    /// <summary>
    /// After the push, the zero spin count makes FixedUpdate treat the settled piece as face down
    /// and run Reverse. deadHandler fires right after the push is queued.
    /// </summary>
    protected virtual IEnumerator FireExplosionRangeAttack(BaseCoinSlammer attackerCoinSlammer)
    {
        isProcessing = true;
        murdererPlayerNo = attackerCoinSlammer.MurdererPlayerNo;
        spinCount = 0;
        isDead = true;
        yield return new WaitForSeconds(0.1f);
        DirectAttackForce(attackerCoinSlammer.transform.position);
        if (IsDead && deadHandler != null)
        {
            deadHandler(this);
        }
    }

    /// <summary>
    /// 範囲攻撃
    ///　直接攻撃をした側とは逆の面が表になった場合に発動可能。
    /// </summary>
    /// <param name="attackerSlammer">攻撃する側のSlammerComponent</param>
    /// <returns>反転したかどうか。</returns>
    public virtual bool RangeAttack(SlammerComponent attackerSlammer)
    {
        // Range hits need no face condition here. The spin comes from RangeAttackCount, and a
        // moving target dodges just as with direct hits.
        if (!IsActive) return false;
        if (IsFrozen) return false;
        if (IsParasite) return false;
        if (IsDead) return false;

        if (IsMoving)
        {
            Singleton<NLParticleManager>.Instance.GenerateFlyText("Dodge",
                new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.localScale.z / 2), Color.gray, 35);
            return false;
        }

        int spin = CalculationSpinCount(attackerSlammer, Singleton<CoinSlammerManager>.Instance.RangeAttackCount);
        bool isReverse = CheckReverse(spin);
        StartCoroutine(FireRangeAttack(attackerSlammer, spin));
        return isReverse;
    }

    /// <summary>
    /// deadHandler fires only if Spin actually took the count to 0.
    /// </summary>
    protected virtual IEnumerator FireRangeAttack(SlammerComponent attackerSlammer, int spin)
    {
        isProcessing = true;
        Spin(attackerSlammer, spin);
        yield return new WaitForSeconds(0.1f);
        RangeAttackForce(attackerSlammer.transform.position);
        if (IsDead && deadHandler != null)
        {
            deadHandler(this);
        }
    }

    /// <summary>
    /// Same flattening as DirectAttackForce but with the range values. Example: attacker due south
    /// gives (0,14,2) as an impulse.
    /// </summary>
    protected virtual void RangeAttackForce(Vector3 attackerPosition)
    {
        rangeAttackDirection = (transform.position - attackerPosition).normalized;
        rangeAttackDirection.y = 0.0f;
        rangeAttackDirection *= RangeForce;
        rangeAttackDirection.y = RangeUpForce;
        isRangeForce = true;
    }

    /// <summary>
    /// Predicts without changing state. Example: spinCount 3 and spin 3 give 0, so it returns true;
    /// spinCount 3 and spin 2 return false.
    /// </summary>
    protected virtual bool CheckReverse(int spin)
    {
        if (!IsActive) return false;
        if (IsDead) return false;

        return (spinCount - spin <= 0);
    }

    /// <summary>
    /// The base version ignores the attacker and returns baseCount unchanged.
    /// </summary>
    protected virtual int CalculationSpinCount(SlammerComponent attackerSlammer, int baseCount)
    {
        return baseCount;
    }

    /// <summary>
    /// Example: spinCount 3 and count 5 go to -2, are clamped to 0, the attacker's PlayerNo is
    /// recorded and true is returned. spinHandler still receives 5, the requested count rather than
    /// the amount actually removed.
    /// </summary>
    public virtual bool Spin(SlammerComponent attackerSlammer, int count)
    {
        bool spinResult = false;

        if (!IsActive) return spinResult;
        if (IsDead) return spinResult;
        if (attackerSlammer == null) return spinResult;

        spinCount -= count;
        if (spinCount < 0)
        {
            spinCount = 0;
        }

        if (spinCount <= 0)
        {
            murdererPlayerNo = attackerSlammer.PlayerNo;
            isDead = true;
            spinResult = true;
        }

        if (spinHandler != null)
        {
            spinHandler(count);
        }
        return spinResult;
    }

    /// <summary>
    /// 指定位置の方向に少しだけ移動させます
    /// </summary>
    /// <param name="targetPosition">引き寄せるターゲットのポジション</param>
    public virtual void DrawUpSlammer(Vector3 targetPosition)
    {
        // Same guards as the knockback attacks, except a moving piece is skipped silently.
        if (!IsActive) return;
        if (IsDead) return;
        if (IsMoving) return;
        if (IsFrozen) return;
        if (IsParasite) return;
        SetMoving(true);

        // Targets a point one localScale.x from targetPosition on this piece's side, keeping the
        // current height. Example: target at the origin, piece at (3,y,4), scale 1 gives direction
        // (0.6,0,0.8) and destination (0.6,y,0.8).
        Vector3 moveVec = (transform.position - targetPosition).normalized;
        moveVec *= transform.localScale.x;
        moveVec.x += targetPosition.x;
        moveVec.y = transform.position.y;
        moveVec.z += targetPosition.z;
        // iTween calls FinishDrawUp by name when the tween completes, so renaming that method
        // would leave the piece flagged as moving.
        iTween.MoveTo(gameObject, iTween.Hash("position", moveVec, "time", 0.5f, "oncomplete", "FinishDrawUp", "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutQuad));
    }

    protected void FinishDrawUp()
    {
        SetMoving(false);
    }

    /// <summary>
    /// 指定位置の方向にちょっとだけ吹き飛ばす。
    /// </summary>
    /// <param name="targetPosition">プレイヤー位置。ベクトルを算出するために利用する。</param>
    public virtual void BlowOffSlammer(Vector3 targetPosition, float leftXDirection, float rightXDirection)
    {
        // Same guards as DrawUpSlammer; a moving piece is skipped silently.
        if (!IsActive) return;
        if (IsDead) return;
        if (IsMoving) return;
        if (IsFrozen) return;
        if (IsParasite) return;
        Rect rect = Singleton<BattleBridgeManager>.Instance.StageRect;

        // Returns without moving when this test of the position against the StageRect edges,
        // padded by localScale.x + 0.02, matches.
        if (transform.position.x <= rect.xMin + transform.localScale.x + 0.02f
            || transform.position.x >= rect.xMax - transform.localScale.x - 0.02f
            || transform.position.z >= rect.yMin - transform.localScale.x - 0.02f
            || transform.position.z <= rect.yMax + transform.localScale.x + 0.02f)
        {
            return;
        }
        SetMoving(true);

        float offDistance = transform.localScale.x;

        Vector3 moveVec = (transform.position - targetPosition).normalized;
        // A direction whose x component lies outside the left and right thresholds travels until x
        // reaches the inset side edge. Example: x 2, xMax 10, offDistance 1, moveVec.x 0.8 gives a
        // distance of 7, scaled to 8.75, so the piece ends at x 9. Other directions use the z
        // edges instead.
        if ((moveVec.x <= leftXDirection && moveVec.x >= -1.0f) || (moveVec.x >= rightXDirection && moveVec.x <= 1.0f))
        {
            float distanceX = moveVec.x < 0.0f ? rect.xMin + offDistance : rect.xMax - offDistance;
            float x = Vector2.Distance(new Vector2(transform.position.x, 0.0f), new Vector2(distanceX, 0.0f));
            // Dividing by the absolute direction component turns the axis distance into a length
            // along the slanted direction; the zero check avoids dividing by zero.
            if (moveVec.x != 0.0f)
            {
                x /= Mathf.Abs(moveVec.x);
            }
            moveVec = transform.position + (moveVec * x);
        }
        else
        {
            float distanceZ = moveVec.z < 0.0f ? rect.yMax + offDistance : rect.yMin - offDistance;
            float x = Vector2.Distance(new Vector2(0.0f, transform.position.z), new Vector2(0.0f, distanceZ));
            if (moveVec.z != 0.0f)
            {
                x /= Mathf.Abs(moveVec.z);
            }
            moveVec = transform.position + (moveVec * x);
        }
        // The manager's limit is applied last, so the tween target is whatever
        // LimitOriginalSlammerPosition returns for this piece's scale.
        moveVec = Singleton<BattleBridgeManager>.Instance.LimitOriginalSlammerPosition(moveVec, transform.localScale);
        // iTween calls FinishBlowOff by name when the tween completes, which is what clears the
        // moving state.
        iTween.MoveTo(gameObject, iTween.Hash("position", moveVec, "time", 0.5f, "oncomplete", "FinishBlowOff", "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeInOutQuad));
    }

    protected void FinishBlowOff()
    {
        SetMoving(false);
    }

    /// <summary>
    /// Deactivates and hides the piece, then waits however long the manager's ReverseCoinSlammer
    /// reports, skipping the wait when it is 0 or less. Only then does it clear isProcessing, set
    /// isClean and raise removeHandler.
    /// </summary>
    protected virtual IEnumerator Reverse()
    {
        isActive = false;
        Singleton<NLParticleManager>.Instance.GenerateDeadEffect(new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z));
        HideSlammerEffect();
        HideSlammer();
        float waitTime = Singleton<CoinSlammerManager>.Instance.ReverseCoinSlammer(this);
        if (waitTime > 0.0f)
        {
            yield return new WaitForSeconds(waitTime);
        }
        isProcessing = false;
        isClean = true;
        if (removeHandler != null)
        {
            removeHandler(this);
        }
    }

    /// <summary>
    /// スピン数を表示するAnimationをあらかじめ生成しておく
    /// </summary>
    protected SlammerSpin GenerateSlammerSpin()
    {
        // Returns null when a spin display already exists or no prefab is set. Otherwise it
        // parents a new display to the slammer info canvas at the screen point the manager
        // computes from this position with 8.0. The caller is left to store the component that
        // comes back.
        if (slammerSpin != null || Prefab_SlammerSpin == null)
        {
            return null;
        }

        GameObject targetObject = (GameObject)Instantiate(Prefab_SlammerSpin);
        targetObject.transform.SetParent(Singleton<BattleBridgeManager>.Instance.Canvas_SlammerInfo);
        RectTransform _RectTransform = targetObject.GetComponent<RectTransform>();
        _RectTransform.localScale = Vector3.one;
        _RectTransform.position = Singleton<BattleBridgeManager>.Instance.WorldToScreenPoint(transform.position, 8.0f);

        return targetObject.GetComponent<SlammerSpin>();
    }

    /// <summary>
    /// Hides the flame and frozen effects while inactive pieces are skipped. Pieces that are moving
    /// show them again through SetMoving.
    /// </summary>
    public virtual void StartDarkStage()
    {
        HideSlammerStatusEffect();
    }

    /// <summary>
    /// Shows the status effects again through ShowSlammerStatusEffect, which does nothing for an
    /// inactive piece.
    /// </summary>
    public virtual void EndDarkStage()
    {
        ShowSlammerStatusEffect();
    }

    #endregion
}
