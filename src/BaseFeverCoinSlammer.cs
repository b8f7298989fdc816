using UnityEngine;
using System.Collections;

/// <summary>
/// Base virtual template of fever coin slammer.
/// </summary>
///
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshCollider))]
public class BaseFeverCoinSlammer : MonoBehaviour
{
    //==================== protected variables ====================//
    protected bool isActive;                                    // coin slammer active state
    protected bool isDead;                                      // dead state
    protected bool isClean;                                     // is clean


    //==================== serialize fields ====================//
    [SerializeField]
    protected float directForce = 18f;                          // direct force
    [SerializeField]
    protected float directUpForce = 20f;                        // up of direct force
    [SerializeField]
    protected float directObverseRotateValue = 1800.0f;         // directObverseRotateValue
    [SerializeField]
    protected float directReverseRotateValue = 1980.0f;         // directReverseRotateValue


    //==================== assembly variables ====================//
    protected MeshRenderer meshRenderer;                        // mesh renderer
    protected MeshCollider meshCollider;                        // mesh collider

    protected Rigidbody slammerBody;                            // slammer rigidbody


    //==================== state variables ====================//
    protected bool isMoving = false;                            // update slammer move state
    protected bool isProcessing = false;                        // coin slammer action processing

    protected CoinSlammerTypes coinSlammerType;                                     // coin slammer type
    protected PointGaugeActionTypes gaugeActionType = PointGaugeActionTypes.None;   // point gauge action type

    protected int maxSpinCount;                                 // maximum spin count


    protected int spinCount = 1;                                // spin count (observer : more then 0, reverse : less then 0)
    protected int gaugePoint = 0;                               // gauge point
    protected int attribute = -1;                               // attribute

    protected int layerMask = 0;                                // specific layers

    // rotate attack
    protected float rotateValue = 0f;                           // rotate value
    protected Vector3 rotateVector = new Vector3(45.0f, 0f, 0f);// rotate vector

    // tap attack
    protected bool isTapForce;                                  // tap will force
    protected Vector3 tapAttackDirection = Vector3.zero;        // tap attack direction


    //==================== properties ====================//
    public float DirectForce
    {
        get { return directForce; }
    }

    public float DirectUpForce
    {
        get { return directUpForce; }
    }

    public bool IsActive
    {
        get { return isActive; }
    }

    public bool IsDead
    {
        get { return isDead; }
    }

    public bool IsClean
    {
        get { return isClean; }
    }

    public MeshRenderer _MeshRenderer
    {
        get
        {
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }
            return meshRenderer;
        }
    }

    public MeshCollider _MeshCollider
    {
        get
        {
            if (meshCollider == null)
            {
                meshCollider = GetComponent<MeshCollider>();
            }
            return meshCollider;
        }
    }

    public Rigidbody _Rigidbody
    {
        get
        {
            if (slammerBody == null)
            {
                slammerBody = GetComponent<Rigidbody>();
            }
            return slammerBody;
        }
    }

    public bool IsHide
    {
        // Visibility is read from the renderer alone; HideSlammer and ShowSlammer change the
        // renderer and the physics state together, so this also tells whether physics is off.
        get { return !_MeshRenderer.enabled; }
    }

    public bool IsObverse
    {
        get { return SpinCount > 0; }
    }

    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }

    public bool IsSleep
    {
        get
        {
            bool isSleep = true;
            if (!_Rigidbody.IsSleeping())
            {
                // A rigidbody that the physics engine has not put to sleep still counts as settled
                // once its squared speed passes the manager's threshold test, so pieces that drift
                // slowly are not kept moving for ever.
                if (!Singleton<BattleBridgeManager>.Instance.IsSleepMagnitude(_Rigidbody.velocity.sqrMagnitude))
                {
                    isSleep = false;
                }
            }
            return isSleep;
        }
    }

    public bool IsProcessing
    {
        get { return isProcessing; }
    }

    public CoinSlammerTypes CoinSlammerType
    {
        get { return coinSlammerType; }
    }

    public PointGaugeActionTypes GaugeActionType
    {
        get { return gaugeActionType; }
    }

    public int SpinCount
    {
        get { return spinCount; }
    }

    public int GaugePoint
    {
        get { return gaugePoint; }
    }

    public int Attribute
    {
        get { return attribute; }
    }


    //==================== public virtual functions ====================//
    /// <summary>
    /// Init slammer with specific spin count
    /// </summary>
    /// <param name="count">Spin count.</param>
    public virtual void InitSlammer(int count)
    {
        isActive = false;
        isDead = false;
        isClean = false;

        gaugePoint = 0;
        attribute = -1;

        spinCount = count;

        // The mask is rebuilt on every init. If one of these layer names is missing, NameToLayer
        // returns -1, and the addition with a shifted -1 gives the wrong mask.
        layerMask = (1 << LayerMask.NameToLayer("EnemySlammer")) + 
                    (1 << LayerMask.NameToLayer("PlayerSlammer")) + 
                    (1 << LayerMask.NameToLayer("TargetSlammer")) + 
                    (1 << LayerMask.NameToLayer("Item"));

        // A piece starts hidden and kinematic; isActive stays false until Appear or QuickAppear
        // runs.
        HideSlammer();
    }

    /// <summary>
    /// Appear animation
    /// </summary>
    /// <returns>Appear coroutine.</returns>
    /// <param name="spawnHeight">Spawn height.</param>
    public virtual IEnumerator Appear(float spawnHeight = 20f)
    {
        transform.SetPositionY(spawnHeight);

        // Showing the piece and pushing it waits one frame after the move, so the new height takes
        // effect before physics is turned back on.
        yield return new WaitForEndOfFrame();

        ShowSlammer();
        // VelocityChange ignores mass, so every piece falls at 50 units per second no matter how
        // heavy it is.
        _Rigidbody.AddForce(Vector3.down.normalized * 50f, ForceMode.VelocityChange);

        yield return new WaitForEndOfFrame();

        // Taps are ignored until a frame after the push, while the piece is already falling.
        isActive = true;
    }

    /// <summary>
    /// Appear quickly
    /// </summary>
    /// <returns>Appear coroutine.</returns>
    /// <param name="spawnHeight">Spawn height.</param>
    public virtual IEnumerator QuickAppear(float spawnHeight = 5f)
    {
        transform.SetPositionY(spawnHeight);
        ShowSlammer();
        _Rigidbody.AddForce(Vector3.down.normalized * 50f, ForceMode.VelocityChange);

        isActive = true;


        yield break;
    }

    /// <summary>
    /// Disappear and destroy slammer
    /// </summary>
    public virtual void Disappear()
    {
        isActive = false;

        isProcessing = false;

        SlammerDestroy();
    }

    public virtual void StartChangeSlammer()
    {
        // isProcessing stays true until FinishChangeSlammer is called; the piece is marked dead
        // and clean at once so other code treats it as gone.
        isProcessing = true;

        HideSlammer();

        isActive = false;

        isDead = true;

        isClean = true;
    }

    public virtual void FinishChangeSlammer()
    {
        isProcessing = false;
    }


    //==================== public virtual functions ====================//
    /// <summary>
    /// Pause node action
    /// </summary>
    public virtual void Pause()
    {
        HideSlammer();

        isActive = false;
    }

    /// <summary>
    /// Resume node action
    /// </summary>
    public virtual void Resume()
    {
        ShowSlammer();

        isActive = true;
    }

    /// <summary>
    /// Destroy slammer
    /// </summary>
    public virtual void SlammerDestroy()
    {
        Destroy(gameObject);
    }

    //==================== public functions ====================//
    /// <summary>
    /// Sets the material texture.
    /// </summary>
    /// <param name="tex">texture</param>
    public void SetMaterialTexture(Texture tex)
    {
        _MeshRenderer.material.mainTexture = tex;
    }

    /// <summary>
    /// Show slammer
    /// </summary>
    public virtual void ShowSlammer()
    {
        EnableRagdoll();

        _MeshRenderer.enabled = true;
    }

    /// <summary>
    /// Hide slammer
    /// </summary>
    public virtual void HideSlammer()
    {
        // Hiding turns off rendering first, then makes the body kinematic with collisions off, so
        // a hidden piece neither moves nor pushes others.
        _MeshRenderer.enabled = false;

        DisableRagdoll();
    }

    /// <summary>
    /// Enables the ragdoll.
    /// </summary>
    public void EnableRagdoll()
    {
        _Rigidbody.isKinematic = false;
        _Rigidbody.detectCollisions = true;
    }

    /// <summary>
    /// Disables the ragdoll.
    /// </summary>
    public void DisableRagdoll()
    {
        _Rigidbody.isKinematic = true;
        _Rigidbody.detectCollisions = false;
    }


    //==================== protected virtual functions ====================//
    /// <summary>
    /// Start this instance.
    /// </summary>
    protected virtual void Start()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected virtual void Update()
    {
        if (!IsActive) {
            return;
        }

        if (rotateValue > 0f)
        {
            rotateValue -= rotateVector.x;
            transform.Rotate(rotateVector);
            // The last step may overshoot zero, so the rotation is snapped to an exact face-up or
            // face-down pose instead of trusting the accumulated angle.
            if (rotateValue <= 0f)
            {
                if (IsObverse)
                {
                    transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                } else
                {
                    transform.localRotation = Quaternion.Euler(0f, 180f, 180f);
                    // Reverse sets isActive to false, so later Update and FixedUpdate calls return
                    // early and this branch cannot start a second Reverse.
                    StartCoroutine(Reverse());
                }
            }
        }
    }

    /// <summary>
    /// fixed updates this instance.
    /// </summary>
    protected void FixedUpdate()
    {
        if (!IsActive) {
            return;
        }

        // IsMoving is set only after a tap force is applied, so a piece that was never tapped is
        // never settled here; a piece that is both tapped and sleeping settles on the next physics
        // step.
        if (IsMoving && IsSleep)
        {
            IsMoving = false;
    
            if (IsObverse) {
                // check slammer rotation
                transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                isProcessing = false;
            } else {
                transform.localRotation = Quaternion.Euler(0f, 180f, 180f);
                // The return skips the tap-force block below, which is fine because Reverse
                // deactivates the piece anyway.
                StartCoroutine(Reverse());
                return;
            }
        }

        // The force is queued by the tap coroutine and applied here so it goes to the rigidbody
        // during a physics step rather than from Update or a coroutine.
        if (isTapForce)
        {
            isTapForce = false;

            _Rigidbody.AddForce(tapAttackDirection, ForceMode.VelocityChange);
            // A tap sets rotateValue to 1800 (face up) or 1980 (face down); Update subtracts 60
            // per frame, so the spin lasts 30 or 33 frames and turns 1800 or 1980 degrees in
            // total, an extra half turn when face down.
            rotateValue = IsObverse ? directObverseRotateValue : directReverseRotateValue;
            // The 45-degree step set in the field initializer is overwritten here, so every spin
            // started by a tap rotates 60 degrees per frame.
            rotateVector.x = 60.0f;

            IsMoving = true;
        }
    }


    //==================== public virtual functions ====================//
    /// <summary>
    /// acting fever tap attack
    /// </summary>
    /// <param name="point">attack point</param>
    public virtual bool FeverTapAttack(Vector3 point)
    {
        // check active
        if (!IsActive) {
            return false;
        }

        if (IsMoving) {
            return false;
        }

        if (IsDead) {
            return false;
        }

        // change spin count
        spinCount = 0;
        // spinCount becomes 0 before the coroutine runs, so IsObverse is false from now on and the
        // settle logic always takes the face-down Reverse path.
        isDead = true;

        // The caller gets true right away, while the force only lands 0.1 seconds later, after the
        // effect has been spawned.
        StartCoroutine(FireFeverTapAttack(point));

        return true;
    }

    /// <summary>
    /// acting fever tap attack
    /// <param name="point">attack point</param>
    /// </summary>
    protected virtual IEnumerator FireFeverTapAttack(Vector3 point)
    {
        isProcessing = true;

        // change spin count
        spinCount = 0;
        isDead = true;

        TapAttackEffect(point, Vector3.one);

        yield return new WaitForSeconds(0.1f);   

        TapAttackForce(point);
    }

    /// <summary>
    /// tap attack force
    /// </summary>
    /// <param name="attackerPosition">Point.</param>
    protected virtual void TapAttackForce(Vector3 attackerPosition)
    {
        // Direction is horizontal, away from the tap point and scaled by DirectForce, then given a
        // fixed upward component. With the defaults and a tap directly west, the result is (18,
        // 20, 0). If the tap point sits straight above the piece, the horizontal part is zero and
        // the piece only goes up.
        tapAttackDirection = (transform.position - attackerPosition).normalized;
        tapAttackDirection.y = 0f;
        tapAttackDirection *= DirectForce;
        tapAttackDirection.y = DirectUpForce;

        isTapForce = true;
    }

    /// <summary>
    /// tap attack effect
    /// </summary>
    /// <param name="point">Point.</param>
    /// <param name="scale">Scale.</param>
    protected virtual void TapAttackEffect(Vector3 point, Vector3 scale)
    {
        // The effect is drawn at a fixed height of 3, whatever the height of the tap point.
        Vector3 particlePosition = new Vector3(point.x, 3f, point.z);

        Singleton<NLParticleManager>.Instance.GenerateDirectAttackEffect(particlePosition);
    }

    /// <summary>
    /// Processing a coin slammer to Reverse
    /// </summary>
    /// <returns>Reverse coroutine.</returns>
    protected virtual IEnumerator Reverse()
    {
        isActive = false;

        //==================== reverse animation START ====================//
        HideSlammer();

        // The manager returns how long the reverse takes; zero or less means isProcessing and
        // isClean are set within the same frame.
        float waitTime = Singleton<CoinSlammerManager>.Instance.ReverseFeverCoinSlammer(this);

        if (waitTime > 0f)
        {
            yield return new WaitForSeconds(waitTime);
        }
        //==================== reverse animation END ====================//

        isProcessing = false;
        isClean = true;
    }
}
