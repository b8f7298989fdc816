/*
 * Drives one launchable disc on a Unity physics body. ReadyAttack places and hides the disc, and
 * Fire pushes it down. On its first contact with an object tagged Ground, it sphere-casts beneath
 * itself, knocks friendly discs away, resolves hits on enemy coin objects and hands the resulting
 * counts to the player, coin and lamp managers. Knockbacks are requested by setting a direction
 * and a flag from ordinary or coroutine code; FixedUpdate consumes each flag once, applies the
 * force and starts a flip that Update plays out and snaps to a face. It also keeps turn-counted
 * ailments, buffs, debuffs and poison enchants, derives damage and heal amounts from them, and
 * reports through events and optional UI objects; TurnElapsed ages all of these once per turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The three required components are read lazily through _MeshRenderer, _MeshCollider and
/// _Rigidbody; RequireComponent makes Unity add them when the script is attached, so those getters
/// find them.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(MeshCollider))]
public class SlammerComponent : MonoBehaviour
{
	// Slammerが持つパラメータ
	public SlammerParameter		Parameter										= new SlammerParameter();

	// SlammerのUIを出す時に使用するプレハブ
	public GameObject	Prefab_StatusUI;
	/// <summary>
	/// Both UI prefabs are optional: GenerateSlammerStatus and GenerateSlammerDamage do nothing
	/// when their prefab is null.
	/// </summary>
	public GameObject	Prefab_DamageUI;

	// パラメータ
	protected int		playerNo;							// プレイヤーの番号
	/// <summary>
	/// Base horizontal size that ReadyAttack writes into the x and z scale; the cast, effect and UI
	/// sizes elsewhere are taken from localScale, so they follow it after each ReadyAttack.
	/// </summary>
	protected float		scale;								// スケール
	/// <summary>
	/// Side flag compared by Damage, FixedDamage, OutOfForce, OutOfMove and OutOfSlammer: equal
	/// values mean the same side, and damage or push-outs between same-side slammers are ignored.
	/// </summary>
	protected bool		isEnemy;							// 味方
	/// <summary>
	/// Set only by Asphyxia and never cleared in this class; friendly-hit handling in
	/// OnCollisionEnter and the nearest and furthest searches skip slammers with it set.
	/// </summary>
	protected bool		isAsphyxia		= false;			// 窒息死フラグ
	protected bool		isForcedHealDrop = false;			// 体力を回復にする印

	// コンポーネント
	protected MeshRenderer	meshRenderer;
	protected MeshCollider	meshCollider;
	protected Rigidbody		slammerBody;

	// 戦闘関連
	protected int		comboCount		= 0;				// コンボカウント
	/// <summary>
	/// True only while a combo window opened by StartComboEffectiveTime is open; CheckCombo counts
	/// a combo only then, and FinishComboEffectiveTime clears it.
	/// </summary>
	protected bool		comboEnable		= false;			// コンボが成功したかのフラグ
	/// <summary>
	/// Set by each knockback branch in FixedUpdate, though not by the launch, and cleared there
	/// once IsSleep reports the body at rest. OnCollisionEnter knocks friendly slammers only while
	/// it is false, and ReverseMove picks its behaviour from it.
	/// </summary>
	protected bool		isMoving		= false;			// 動いているかのフラグ
	/// <summary>
	/// Remaining turns of each ailment; an ailment is active while its counter is above zero.
	/// Poison, Paralysis and Stun overwrite the counters under their own acceptance rules,
	/// TurnElapsed lowers them, and ResetStatus zeroes all three.
	/// </summary>
	protected int		poisonTurn		= 0;				// 毒を受けているターン
	protected PoisonTypes poisonLevel	= 0;	// 毒の種類
	protected int		paralysisTurn	= 0;				// 麻痺を受けているターン
	protected int		stunTurn		= 0;				// スタンを受けているターン
	/// <summary>
	/// Armed by ReadyAttack and cleared on the first Ground contact, so one launch resolves its
	/// attack once even if the body bounces onto the ground again.
	/// </summary>
	protected bool		allowAttack		= false;			// 攻撃できるかのフラグ
	/// <summary>
	/// Bit mask built in Start and used by every sphere, box and overlap query here; until Start
	/// runs it is zero, and a zero mask matches no layer.
	/// </summary>
	protected int		layerMask;							// 検索するレイヤー情報
	/// <summary>
	/// Created by GenerateSlammerStatus and destroyed by Dead; every use is null-checked, so a
	/// slammer without a status prefab just skips those UI updates.
	/// </summary>
	protected BattleStatusInfo m_StatusInfo;				// バトルステータス情報
	protected SlammerDamage m_SlammerDamage;				// ダメージ表示
	/// <summary>
	/// Degrees of flip still to play: Update subtracts rotateVector.x from it each frame and snaps
	/// the final orientation once it reaches zero or below.
	/// </summary>
	protected float		rotateValue		= 0f;				// 回転量
	protected bool		isFire			= false;			// 発射フラグ（物理挙動があるため、計算しやすいようにフラグで伝達する）
	/// <summary>
	/// One-shot requests consumed in FixedUpdate. Each is cleared before its force is applied, and
	/// if several are set before the same physics step, all of them are applied in the order
	/// FixedUpdate lists them, with later branches overriding the spin settings.
	/// </summary>
	protected bool		isParalysisForce= false;
	protected bool		isCriticalDirectForce = false;
	protected bool		isDirectForce	= false;
	protected bool		isRangeForce	= false;
	protected bool		isOutOfForce	= false;
	protected bool		isBlowForce		= false;
	protected bool		isUpForce		= false;
	protected bool		isReverseForce	= false;

	// 各種力の方向
	protected Vector3	criticalDirectAttackDirection	= Vector3.zero;
	/// <summary>
	/// Written together with their flags and read by FixedUpdate. The critical and direct vectors
	/// are applied as velocity changes, which ignore mass; the rest are applied as impulses, which
	/// mass divides.
	/// </summary>
	protected Vector3	directAttackDirection			= Vector3.zero;
	protected Vector3	rangeAttackDirection			= Vector3.zero;
	/// <summary>
	/// Set once in Start to point straight up with RangeUpForce. The paralysis, up and reverse
	/// branches all push along it, so a request made before Start pushes with zero.
	/// </summary>
	protected Vector3	paralysisDirection				= Vector3.zero;
	protected Vector3	outOfDirection					= Vector3.zero;
	protected Vector3	blowDirection					= Vector3.zero;

	// ロックオン対象
	protected List<LockOnComponent> LockOnTargers = new List<LockOnComponent>();

	public delegate void StatusUpdateHandler();
	public delegate void StatusInfoUpdateHandler();
	public delegate void BuffDebuffUpdateHandler();
	public delegate void DamageHandler(int damage);
	public delegate void HealHandler(int heal);

	/// <summary>
	/// Each event is raised after the matching UI object has been updated; Dead sets every one to
	/// null, so no subscriber is called after death.
	/// </summary>
	public event DamageHandler				damageHandler;
	public event HealHandler				healHandler;
	public event StatusInfoUpdateHandler	statusInfoUpdateHandler;
	public event StatusUpdateHandler		statusUpdateHandler;
	public event BuffDebuffUpdateHandler	buffDebuffUpdateHandler;

	/// <summary>
	/// Horizontal speed for direct and critical hits. Because FixedUpdate uses VelocityChange for
	/// these, the resulting speed does not depend on the body's mass.
	/// </summary>
	[SerializeField]
	protected float		directForce = 20f;
	public float		DirectForce		{ get { return directForce; } }

	[SerializeField]
	protected float		directUpForce = 16f;
	public float		DirectUpForce	{ get { return directUpForce; } }

	/// <summary>
	/// Range knockback is applied as an impulse, so both range values are divided by the body's
	/// mass: with mass 2, an up force of 10 yields an upward speed of 5.
	/// </summary>
	[SerializeField]
	protected float		rangeForce = 1f;
	public float		RangeForce		{ get { return rangeForce; } }

	[SerializeField]
	protected float		rangeUpForce = 10f;
	public float		RangeUpForce	{ get { return rangeUpForce; } }

	/// <summary>
	/// Longest combo window in seconds. StartComboEffectiveTime shortens it by 0.2 for each combo
	/// already counted, down to 0.2.
	/// </summary>
	[SerializeField]
	protected float		comboEffectiveTime = 1f;// コンボ有効時間
	public float		ComboEffectiveTime { get { return comboEffectiveTime; } }
	/// <summary>
	/// Shown while a combo window is open. StartComboEffectiveTime and FinishComboEffectiveTime
	/// call SetActive on it without a null check, so InitSlammer must have supplied one before
	/// either runs.
	/// </summary>
	protected GameObject	ComboEffectiveTimeEffect;
	protected float		comboEndTime = 0f;				// コンボが終了する残り時間
	protected float		comboDuration = 0.5f;			// コンボ区間

	/// <summary>
	/// プレイヤー処理
	/// </summary>
	public int					PlayerNo
	{
		get { return playerNo; }
		set { playerNo = value; }
	}

	/// <summary>
	/// スケール
	/// </summary>
	public float				Scale
	{
		get { return scale; }
		set { scale = value; }
	}

	/// <summary>
	/// 敵味方
	/// </summary>
	public bool					IsEnemy
	{
		get { return isEnemy; }
		set { isEnemy = value; }
	}

	/// <summary>
	/// 窒息死
	/// </summary>
	public bool					IsAsphyxia		{ get { return isAsphyxia; } }

	/// <summary>
	/// 透明な状態
	/// </summary>
	public bool					IsHide { get { return (!_MeshRenderer.enabled); } }

	/// <summary>
	/// 体力を回復にする印
	/// </summary>
	public bool					IsForcedHealDrop
	{
		get { return isForcedHealDrop; }
		set { isForcedHealDrop = value; }
	}

	/// <summary>
	/// MeshRenderer
	/// </summary>
	public MeshRenderer			_MeshRenderer	
	{
		// Fetched once and cached; Unity's overloaded null test also fetches again if the cached
		// component has been destroyed.
		get
		{
			if (meshRenderer == null) {
				meshRenderer = GetComponent<MeshRenderer>();
			}
			return meshRenderer;
		} 
	}

	/// <summary>
	/// MeshCollider
	/// </summary>
	public MeshCollider			_MeshCollider	
	{
		get
		{
			if (meshCollider == null) {
				meshCollider = GetComponent<MeshCollider>();
			}
			return meshCollider;
		} 
	}
	
	/// <summary>
	/// Rigidbody
	/// </summary>
	public Rigidbody			_Rigidbody		
	{
		get
		{
			if (slammerBody == null) {
				slammerBody = GetComponent<Rigidbody>();
			}
			return slammerBody;
		} 
	}

	/// <summary>
	/// コンボ数
	/// </summary>
	public int					ComboCount		{ get { return comboCount; } }

	/// <summary>
	/// コンボが成功したか
	/// </summary>
	public bool					ComboEnable		{ get { return comboEnable; } }

	/// <summary>
	/// コンボの区間
	/// </summary>
	public float				ComboDuration	{ get { return comboDuration; } }

#region 回転関連
	/// <summary>
	/// Face the current flip ends on: true snaps to no rotation, and false snaps to
	/// Euler(0,180,180), which turns the disc upside down.
	/// </summary>
	protected bool obverse = true;
	/// <summary>
	/// Per-frame rotation about local x. Its x component is also the number of degrees taken off
	/// rotateValue each frame, so changing it changes both spin speed and frame count.
	/// </summary>
	protected Vector3 rotateVector = new Vector3(45f, 0f, 0f);
	/// <summary>
	/// The face actually showing, recomputed every frame in Update from the local up axis; Damage
	/// doubles a hit while it is false.
	/// </summary>
	protected bool isObverse = true;
	/// <summary>
	/// Tells FixedUpdate that, once movement stops, it must snap the rotation to the obverse
	/// target; this settles a flip that physics left unfinished.
	/// </summary>
	protected bool isReverseEffect = false;
	public bool				IsObverse		{ get { return isObverse; } }
#endregion

	public bool					IsMoving
	{
		get { return isMoving; }
		set { isMoving = value; }
	}

	/// <summary>
	/// Counts as at rest when the physics engine has put the body to sleep or when
	/// BattleBridgeManager.IsSleepMagnitude accepts its squared speed. The engine test runs first,
	/// so the manager is asked only about bodies that are still awake.
	/// </summary>
	public bool					IsSleep
	{
		get
		{
			bool	ret = true;
			if (!_Rigidbody.IsSleeping()) {
				if (!Singleton<BattleBridgeManager>.Instance.IsSleepMagnitude(_Rigidbody.velocity.sqrMagnitude)) {
					ret = false;
				}
			}

			return ret;
		}
	}

#region バフデバフ関連
	/// <summary>
	/// These properties hand out the live lists rather than copies. Entries added or removed
	/// through them skip the UI refresh and events raised by the Add and Remove methods.
	/// </summary>
	public IList<SlammerEnchant>	EnchantList		{ get { return enchantList; } }
	protected List<SlammerEnchant> enchantList			= new List<SlammerEnchant>();
	public IList<SlammerStatus>		BuffList		{ get { return buffList; } }
	protected List<SlammerStatus> buffList				= new List<SlammerStatus>();
	public IList<SlammerStatus>		DeBuffList		{ get { return deBuffList; } }
	protected List<SlammerStatus> deBuffList			= new List<SlammerStatus>();
	public int					PoisonTurn		{ get { return poisonTurn; } }
	public bool					IsPoison		{ get { return (poisonTurn > 0); } }
	public PoisonTypes			PoisonLevel		{ get { return poisonLevel; } }
	public int					ParalysisTurn	{ get { return paralysisTurn; } }
	public bool					IsParalysis		{ get { return (paralysisTurn > 0); } }
	public int					StunTurn		{ get { return stunTurn; } }
	public bool					IsStun			{ get { return (stunTurn > 0); } }
#endregion

	/// <summary>
	/// 表刻印を画像に変更する
	/// </summary>
	public void SetMaterialTexture(Texture tex)
	{
		// Reading .material gives this renderer its own material instance, so the new texture
		// affects only this slammer.
		_MeshRenderer.material.mainTexture = tex;
	}

	/// <summary>
	/// 物理演算を有効にする
	/// </summary>
	public void EnableRagdoll()
	{
		// Kinematic mode and collision detection always change together here; with
		// detectCollisions false, no collision callbacks such as OnCollisionEnter reach this body.
		_Rigidbody.isKinematic = false;
		_Rigidbody.detectCollisions = true;
	}

	/// <summary>
	/// 物理演算を無効にする
	/// </summary>
	public void DisableRagdoll()
	{
		_Rigidbody.isKinematic = true;
		_Rigidbody.detectCollisions = false;
	}

	/// <summary>
	/// Slammerの初期化
	/// </summary>
	public virtual void InitSlammer(SlammerParameter param, GameObject comboEffect, int layerNo)
	{
		// The layer is set first because every layerMask query selects by layer. The combo effect
		// starts hidden and appears only when a combo window opens.
		SetLayer(layerNo);

		Parameter = param;
		ComboEffectiveTimeEffect = comboEffect;
		if (ComboEffectiveTimeEffect) comboEffect.SetActive(false);
	}

	protected virtual void Start ()
	{
		// Each shift sets the bit of one named layer. NameToLayer returns -1 for an unknown name,
		// so every name must exist, and the addition acts like OR only while all six names map to
		// different layers.
		layerMask = 
			// LayerMask.NameToLayerは、メモリ確保が走るので、起動時に計算して、計算結果を保持しておく
			(1 << LayerMask.NameToLayer ("EnemySlammer")) +
			(1 << LayerMask.NameToLayer ("PlayerSlammer")) +
			(1 << LayerMask.NameToLayer ("TargetSlammer")) + 
			(1 << LayerMask.NameToLayer ("Item")) +
			(1 << LayerMask.NameToLayer ("MoveSlammer")) +
			(1 << LayerMask.NameToLayer ("LightSlammer"));
		paralysisDirection = new Vector3(0f, RangeUpForce, 0f);
	}

	/// <summary>
	/// 裏表の動作を行う
	/// </summary>
	protected virtual void Update()
	{
		// Example: a critical kick sets rotateValue to 2520 and the step to 90, so the disc turns
		// 90 degrees a frame for 28 frames before the snap below.
		if (rotateValue > 0) {
			rotateValue -= rotateVector.x;
			transform.Rotate(rotateVector);
			// The snap replaces accumulated rounding and any physics tilt with an exact face-up or
			// face-down rotation.
			if (rotateValue <= 0f) {		// 回転修正
				if (obverse) {
					transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				} else {
					transform.localRotation = Quaternion.Euler(0f, 180f, 180f);
				}
			}
		}

		// 実際に向いている方向の判定
		if (transform.TransformDirection(Vector3.up).y >= 0f) {
			isObverse = true;
		} else {
			isObverse = false;
		}

		if (m_SlammerDamage) {
			// UI位置を補正する
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.localScale.z * 0.7f);
			m_SlammerDamage.SetPosition(Singleton<BattleBridgeManager>.Instance.WorldToScreenPoint(pos, 8));
		}

		if (m_StatusInfo) {
			m_StatusInfo.SetPosition(Singleton<BattleBridgeManager>.Instance.WorldToScreenPoint(transform.position, 8));
		}
	}

	/// <summary>
	/// 固定刻みで処理を実行
	/// </summary>
	protected void FixedUpdate()
	{
		// 移動終了判定
		if (IsMoving) {
			// Movement ends only when IsSleep agrees. A pending reverse effect is then applied as
			// an exact snap, so the disc rests on the face chosen by its last knockback.
			if (IsSleep) {
				IsMoving = false;
				// 強制回復判定
				if (isReverseEffect) {
					isReverseEffect = false;
					if (obverse) {
						transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
					} else {
						transform.localRotation = Quaternion.Euler(0f, 180f, 180f);
					}
				}
			}
		}

		#region Force処理
		// 初期発射処理
		if (isFire) {
			// Launch: kinematic mode is turned off first so that the velocity change can act. A
			// downward speed of 85 is added regardless of mass, and the slammer becomes visible in
			// the same step.
			isFire = false;
			_Rigidbody.isKinematic = false;
			_Rigidbody.AddForce(Vector3.down.normalized * 85f, ForceMode.VelocityChange);
			ShowSlammer();
		}

		// [ルール] 必殺CDキック
		if (isCriticalDirectForce) {
			// Forces a face-down finish. The 2520-degree spin runs even if physics stops the body
			// early, because isReverseEffect makes FixedUpdate snap the face when it comes to
			// rest.
			isCriticalDirectForce = false;
			_Rigidbody.AddForce(criticalDirectAttackDirection, ForceMode.VelocityChange);

			// 強制リバース
			obverse = false;
			rotateValue = 2520f;
			rotateVector.x = 90f;

			isReverseEffect = true;
			IsMoving = true;
		}

		// [ルール] 直接攻撃
		if (isDirectForce) {
			isDirectForce = false;
			_Rigidbody.AddForce(directAttackDirection, ForceMode.VelocityChange);

			obverse = (UnityEngine.Random.value > 0.5f) ? true : false;
			obverse = false;							// 直撃の場合は必ずターンする
			rotateValue = obverse ? 1800f : 1980f;
			rotateVector.x = 60f;

			// isReverseEffect follows the chosen face, so a face-down result is also enforced when
			// the body stops moving.
			isReverseEffect = !obverse;
			IsMoving = true;
		}

		// [ルール] 範囲攻撃
		if (isRangeForce) {
			isRangeForce = false;
			// Range knockback keeps the current obverse target, so the 1080-degree spin at 40
			// degrees a frame, 27 frames, ends on whichever face was last chosen.
			_Rigidbody.AddForce(rangeAttackDirection, ForceMode.Impulse);

			rotateValue = 1080f;
			rotateVector.x = 40f;
			
			isReverseEffect = !obverse;
			IsMoving = true;
		}

		// [ルール] 麻痺状態で攻撃を食らった場合は高速移動できない
		if (isParalysisForce) {
			isParalysisForce = false;
			// A paralysed slammer gets only the vertical bump and no spin, so it comes back down
			// roughly where it was hit.
			_Rigidbody.AddForce(paralysisDirection, ForceMode.Impulse);

			IsMoving = true;
		}

		// [ルール] 陣の外に出た
		if (isOutOfForce) {
			isOutOfForce = false;
			// A horizontal impulse with no spin; outOfDirection has its y already zeroed by
			// OutOfForce.
			_Rigidbody.AddForce(outOfDirection, ForceMode.Impulse);

			IsMoving = true;
		}

		// [ルール] 上空にぽよーんと上がる
		if (isUpForce) {
			isUpForce = false;
			// Uses the same vertical vector as the paralysis bump.
			_Rigidbody.AddForce(paralysisDirection, ForceMode.Impulse);
			
			IsMoving = true;
		}

		// [ルール] すれ違いで反発
		if (isReverseForce) {
			isReverseForce = false;
			// The previous rotateVector.x is kept, so the 900 degrees take 20 frames at the
			// initial 45, 15 frames at 60 and 23 frames at 40.
			_Rigidbody.AddForce(paralysisDirection, ForceMode.Impulse);

			obverse = false;							// 直撃の場合は必ずターンする
			rotateValue = 900f;
			isReverseEffect = true;
			IsMoving = true;
		}

		// [ルール] なんらかの思いでぶっ飛ばされた時に付加されているばやい
		if (isBlowForce) {
			isBlowForce = false;
			_Rigidbody.AddForce(blowDirection, ForceMode.Impulse);

			// Random face: 360 degrees brings the disc back face up and 540 leaves it face down,
			// taking 12 or 18 frames at 30 degrees a frame.
			obverse = (UnityEngine.Random.value > 0.5f) ? true : false;
			rotateValue = obverse ? 360f : 540f;
			rotateVector.x = 30f;
			
			isReverseEffect = !obverse;
			IsMoving = true;
		}
		#endregion
	}

	/// <summary>
	/// レイヤーの変更
	/// </summary>
	/// <param name="layerNo">Layer no.</param>
	public void SetLayer(int layerNo)
	{
		gameObject.layer = layerNo;
	}

	/// <summary>
	/// 地面に衝突した時の処理
	/// </summary>
	/// <param name="other">Other.</param>
	protected virtual void OnCollisionEnter(Collision other)
	{
		// Gate armed by ReadyAttack; collisions in other phases, such as being knocked into by
		// another slammer, do nothing here.
		if (!allowAttack) return;

		// 地面に衝突した時の処理を書く
		string target = other.gameObject.tag;
		// Only the Ground tag is handled. Contact with anything else leaves allowAttack set, so
		// the attack resolves on the first later ground touch.
		switch (target) {
			// Order matters here: flame and base counts are gathered from both coin lists before
			// the manager calls, and RangeAttack results are appended to addConditionList before
			// the list goes to GrantReverseBonus and ReverseSlammer.
			case "Ground":
				// 重複防止のフラグを書き換える
				allowAttack = false;

				// 影の削除
				OffCastShadow();

				// 攻撃処理
				List<CoinSlammerTypes> addConditionList = new List<CoinSlammerTypes>();
				// Poison-gas coins add to this unconditionally, other coins only when their
				// DirectAttack succeeds; AfterAttack hands the total to the coin manager 0.8
				// seconds later.
				int baseCount = 0;							// chipの変換数
				// Counts every flame coin touched, whether or not its attack succeeded. If
				// ReverseFlameSlammerDamage returns true for it, the ReverseSlammer step is
				// skipped.
				int flameCount = 0;							// 炎chipの変換数

				// 当たり判定で検出する
				// 何らかの理由でコインを取りこぼした際の為の保険で通常より かなり高めの位置から検出するように調整
				// [仕様] コインスラマーの当たり判定の仕様について
				// 本体：上向き、Hit範囲：半径23mm、高さ3mmの円柱
				// 裏(8)：下向き、Hit範囲：半径 3mmの球(裏側の球)(本体に内包する)
				// 裏(9)：下向き、Hit範囲：半径23mm、高さ3mmの円柱(表と同じ)
				Vector3 centerPos = transform.position;
				// Example: at y 0.5 with a y scale of 0.2, the cast starts at 0.9 and sweeps 0.9
				// downward, so its centre ends at world height zero however high the slammer sits.
				centerPos.y += transform.localScale.y * 2f;
				RaycastHit[] hits = Physics.SphereCastAll(centerPos, transform.localScale.x, Vector3.down, centerPos.y, layerMask);

				// Starts with this slammer and gains each friendly slammer hit, so that
				// RangeAttack can leave them out.
				List<SlammerComponent> ignoreSlammers = new List<SlammerComponent>();		// 連続攻撃する敵リスト
				ignoreSlammers.Add(this);													// 自分も入れる
				// targets holds every live enemy coin hit, poison gas included, and goes to
				// RangeAttack as its exclusion list; attackCoins leaves poison gas out, so
				// DirectAttack is never called on it here.
				List<BaseCoinSlammer> targets = new List<BaseCoinSlammer>();				// 当たり判定のあったSlammerのリスト
				List<BaseCoinSlammer> attackCoins = new List<BaseCoinSlammer>();			// 攻撃するスラマーリスト
				List<BaseCoinSlammer> poisonCoins = new List<BaseCoinSlammer>();			// 毒ガスだけ攻撃が当たったときに反射しない。ガスが移動するが、戻さない。

				// 反転できる属性の数を記録する
				int[] reverseCounts = new int[6] { 0, 0, 0, 0, 0, 0 } ;

				// Trigger colliders are skipped so that sensor volumes never count as hits; the
				// remaining hits are sorted by tag into enemy coins and friendly slammers.
				foreach (RaycastHit hit in hits) {
					if (hit.collider.isTrigger) {
						continue;
					}
					var target_GameObject = hit.transform.gameObject;
					if (target_GameObject) {
						if (target_GameObject != gameObject) {
							if (target_GameObject.tag == "SlammerEnemy") {
								// 敵の処理
								BaseCoinSlammer Target_CoinSlammer = hit.transform.GetComponent<BaseCoinSlammer>();

								// 押し返し＆攻撃処理
								if (Target_CoinSlammer && !Target_CoinSlammer.IsDead)
								{
									// 攻撃対象に追加
									targets.Add(Target_CoinSlammer);
									if (Target_CoinSlammer.CoinSlammerType == CoinSlammerTypes.PoisonGas) {
										// 毒ガスチップだけ特性が違う
										poisonCoins.Add(Target_CoinSlammer);
									} else {
										attackCoins.Add(Target_CoinSlammer);
									}
								}
							} else if (target_GameObject.tag == "SlammerPlayer") {
								// 味方の処理
								SlammerComponent Target_Slammer = hit.transform.GetComponent<SlammerComponent>();
								// A friendly slammer is knocked only while this one is not flagged
								// moving. The push points away from this slammer, and the effect
								// is shown at the midpoint between the two.
								if (Target_Slammer && !Target_Slammer.IsAsphyxia) {
									ignoreSlammers.Add(Target_Slammer);
									if (!IsMoving) {
										// スラマーが静止している時のみ動かす
										Vector3 midpoint = (transform.position + target_GameObject.transform.position) / 2f;
										Target_Slammer.DirectAttackEffect(midpoint, Vector3.one);
										Target_Slammer.DirectAttackForce(this);
									}
								}
							}
						}
					}
				}

				// 炎反射のダメージ用にカウントしておく
				// 別途、もう一度接触チェックは必要になるが、先にやっておくと射撃処理と反射処理が同時に起こるので
				foreach (BaseCoinSlammer cs in poisonCoins) {
					// 炎カウント
					if (cs.IsFlame) flameCount++;

					// コイン変換
					if (cs.IsBase) baseCount++;

					// 毒ガスのばら撒き
					PoisonGasCoinSlammer pgs = cs as PoisonGasCoinSlammer;
					if (pgs != null) {
						// The coroutine runs on this component, so it keeps running after the
						// renderer is hidden but stops if this GameObject is deactivated or
						// destroyed.
						StartCoroutine(pgs.DispersalGas());
					}
				}

				// 敵へのはじき返し
				foreach (BaseCoinSlammer cs in attackCoins) {
					// 炎カウント
					if (cs.IsFlame) flameCount++;

					Vector3 midpoint = (transform.position + cs.transform.position) / 2f;
					// DirectAttack decides success on the coin's side; only successful hits count
					// toward conditions, lamp slots and coin conversion.
					bool attackEnable = cs.DirectAttack(this, midpoint);
					if (attackEnable) {
						// 攻撃成功
						if (cs.IsDecay) {
							// コインデカイが反撃したら没収する
						} else {
							// A decay coin that countered adds no condition and no lamp count; its
							// type still decides coin conversion below.
							addConditionList.Add(cs.CoinSlammerType);
							CheckReverseSlammerKind(cs.CoinSlammerType, reverseCounts);
						}

						// コイン変換
						if (cs.IsBase) {
							// コインデカイならばコイン変換
							if (!cs.IsDecay || cs.CoinSlammerType == CoinSlammerTypes.Decay) {
								// Example: a base coin whose type is Decay is counted, while a
								// base coin that reports IsDecay under any other type is not.
								baseCount++;
							}
						}
					}
				}

				// 毒ガスの移動
				StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeDecaySlammer());

				// ランプ呪文の判定
				if (Singleton<PlayerManager>.Instance.CheckRequirementLamp(reverseCounts)) {
					// reverseCounts was filled only inside the attack loop above, so the lamp
					// check sees just the coins reversed by this attack.
					Singleton<PlayerManager>.Instance.LightOnLamp(transform.position);
				}

				// 射程攻撃
				addConditionList.AddRange(RangeAttack(ignoreSlammers, targets));

				// リバースボーナスを加算
				Singleton<PlayerManager>.Instance.GrantReverseBonus(PlayerNo, addConditionList, transform.position);

				// 炎反射のダメージ処理
				if (!Singleton<PlayerManager>.Instance.ReverseFlameSlammerDamage(flameCount, playerNo, transform)) {
					// 炎チップがない場合のみ、自身のOFF特性で状態異常
					StartCoroutine(Singleton<PlayerManager>.Instance.ReverseSlammer(playerNo, addConditionList));
				}
				
				// Started after every synchronous step above; the coroutine hides this slammer and
				// converts the counted coins 0.8 seconds later.
				StartCoroutine(AfterAttack(baseCount));
			break;
		}
	}

	/// <summary>
	/// Maps a reversed coin type to one of six slots: four attribute families, with their normal
	/// and big sizes sharing a slot, then heal, then explosion. Other types are ignored, and the
	/// caller's array is updated in place.
	/// </summary>
	private void CheckReverseSlammerKind(CoinSlammerTypes type, int[] reverseCounts)
	{
		switch (type) {
			case CoinSlammerTypes.AttributeNormalByakko:
			case CoinSlammerTypes.AttributeBigByakko:
				reverseCounts[0]++;
				break;
			case CoinSlammerTypes.AttributeNormalGenbu:
			case CoinSlammerTypes.AttributeBigGenbu:
				reverseCounts[1]++;
				break;
			case CoinSlammerTypes.AttributeNormalSeiryu:
			case CoinSlammerTypes.AttributeBigSeiryu:
				reverseCounts[2]++;
				break;
			case CoinSlammerTypes.AttributeNormalSuzaku:
			case CoinSlammerTypes.AttributeBigSuzaku:
				reverseCounts[3]++;
				break;
			case CoinSlammerTypes.Heal:
				reverseCounts[4]++;
				break;
			case CoinSlammerTypes.Explosion:
				reverseCounts[5]++;
				break;
		}
	}

	/// <summary>
	/// 攻撃後の処理
	/// </summary>
	protected IEnumerator AfterAttack(int coinCount)
	{
		// coinCount is an int parameter, so it holds the value from the moment the coroutine
		// started.
		yield return new WaitForSeconds(0.8f);

		HideSlammer();
		Singleton<CoinSlammerManager>.Instance.ReverseBaseCoinSlammer(coinCount);
	}
#region マテリアル関連
	/// <summary>
	/// Slammerを表示にする
	/// </summary>
	public virtual void ShowSlammer()
	{
		// The renderer's enabled state is what IsHide reports, and the fly-text methods check
		// IsHide before showing anything.
		_MeshRenderer.enabled = true;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.ShowStatus();
		}
	}
	/// <summary>
	/// Slammerを非表示にする
	/// </summary>
	public virtual void HideSlammer()
	{
		_MeshRenderer.enabled = false;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.HideStatus();
		}
	}

	/// <summary>
	/// 影の描画をONにする
	/// </summary>
	public void OnCastShadow()
	{
		// ReadyAttack switches shadows on, and the Ground contact in OnCollisionEnter switches
		// them off.
		_MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
	}

	/// <summary>
	/// 影の描画をOFFにする
	/// </summary>
	public void OffCastShadow()
	{
		_MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
	}
#endregion

#region ステータス操作

	/// <summary>
	/// ステータスのリセット
	/// </summary>
	public void ResetStatus()
	{
		// Clears the three turn counters but not the poison level, enchants or buff lists, then
		// refreshes the status UI and raises statusInfoUpdateHandler.
		poisonTurn = 0;
		paralysisTurn = 0;
		stunTurn = 0;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateStatus(this);
		}
		if (statusInfoUpdateHandler != null) statusInfoUpdateHandler();
	}

	/// <summary>
	/// 攻撃条件のリセット
	/// </summary>
	public void ResetCondition()
	{
		// コンボのリセット
		// 攻撃を始めた時点で、回転する時点で、コンボ判定が途切れる
		ResetCombo();

		// ダメージ表示のリセット
		ResetDamage();
	}

	/// <summary>
	/// 表裏の刻印を正しく合わせる
	/// </summary>
	public void ResetObverse()
	{
		// isObverse is set here as well because Update only recomputes it on the next frame, and
		// Damage may read it in between.
		transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		isObverse = true;
	}

	/// <summary>
	/// コンボ処理
	/// </summary>
	public void CheckCombo()
	{
		// 発射呪文中でなければ、なにもしない
		if (ComboEnable) {
			// Counts the combo and closes the window without resetting the count, so hits landed
			// inside successive windows accumulate; Damage then multiplies by 1 plus 0.5 times the
			// count.
			comboCount++;
			FinishComboEffectiveTime(false);
		}
	}

	private void StartComboEffectiveTime()
	{
		ComboEffectiveTimeEffect.SetActive(true);

		// With comboEffectiveTime 1, counts of 0, 2 and 4 give windows of 1, 0.6 and 0.2 seconds;
		// any count above 4 uses comboEffectiveTime minus 0.2 as the reduction, which also leaves
		// 0.2.
		float parametaTime = 0f;
		if (ComboCount > 0) {
			if (ComboCount <= 4) {
				parametaTime = 0.2f * ComboCount;
			} else {
				parametaTime = comboEffectiveTime - 0.2f;
			}
		}
		// Mathf.Max keeps the window at least 0.2 seconds long even when the reduction exceeds
		// comboEffectiveTime.
		comboEndTime = Time.time + Mathf.Max(0.2f, comboEffectiveTime - parametaTime);
		comboEnable = true;
	}

	private void FinishComboEffectiveTime(bool resetCombo = true)
	{
		// By default the combo count is reset as well; CheckCombo passes false to keep it.
		comboEnable = false;
		comboEndTime = 0;
		if (resetCombo) ResetCombo();
		ComboEffectiveTimeEffect.SetActive(false);
	}

	public void SetCombo(int combo)
	{
		// Negative input is clamped to zero, since Damage multiplies by the count.
		comboCount = combo;
		if (comboCount < 0) comboCount = 0;
	}

	public void ResetCombo()
	{
		comboCount = 0;
	}

	/// <summary>
	/// ターン終了時の処理
	/// </summary>
	public void TurnElapsed()
	{
		// ステータス異常の経過ターンを計算する
		if (IsPoison) poisonTurn--;
		// Each counter drops by one only while it is above zero, so it stops at zero.
		if (IsParalysis) paralysisTurn--;
		if (IsStun) stunTurn--;

		// バフの経過ターンを計算する
		foreach (SlammerStatus buffInfo in buffList) {
			buffInfo.TurnElapsed();
		}
		// Expired buffs are removed only after the loop, because removing inside the foreach would
		// break its enumerator; RemoveBuff refreshes the UI only when something was actually
		// removed.
		RemoveBuff();

		// デバフの経過ターンを計算する
		foreach (SlammerStatus debuffInfo in deBuffList) {
			debuffInfo.TurnElapsed();
		}
		RemoveDebuff();

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateStatusInfo(this);
		}
		if (statusInfoUpdateHandler != null) statusInfoUpdateHandler();
	}

	/// <summary>
	/// Enchantを状態異常に変更
	/// </summary>
	/// <returns>状態異常</returns>
	private SlammerCondition JudgmentEnchant()
	{
		// Enchantをいったんconditionに変換
		SlammerCondition ret = new SlammerCondition();
		// Every enchant whose IsEnchant test passes writes into one condition, and later entries
		// of the same kind overwrite earlier ones. AddEnchant keeps at most one poison level in
		// the list.
		foreach (SlammerEnchant informaiton in enchantList) {
			if (informaiton.IsEnchant()) {
				switch (informaiton.EnchantType) {
					case SlammerEnchantTypes.Poison_Lv1:
						ret.IsPoison = true;
						ret.PoisonType = PoisonTypes.Level1;
						ret.PoisonTurn = informaiton.Turn;
						break;
					case SlammerEnchantTypes.Poison_Lv2:
						ret.IsPoison = true;
						ret.PoisonType = PoisonTypes.Level2;
						ret.PoisonTurn = informaiton.Turn;
						break;
					case SlammerEnchantTypes.Poison_Lv3:
						ret.IsPoison = true;
						ret.PoisonType = PoisonTypes.Level3;
						ret.PoisonTurn = informaiton.Turn;
						break;
					case SlammerEnchantTypes.Paralysis:
						ret.IsParalysis = true;
						ret.ParalysisTurn = informaiton.Turn;
						break;
					case SlammerEnchantTypes.Stun:
						ret.IsSturn = true;
						ret.StunTurn = informaiton.Turn;
						break;
				}
			}
		}

		// 状態異常がなければ返さない
		if (ret.IsClearCondition()) {
			// Null means no ailment applies, so callers only need to check for null.
			return null;
		}

		return ret;
	}

	/// <summary>
	/// エンチャントをクリアする
	/// </summary>
	public void ClearEnchant()
	{
		enchantList.Clear();

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateBuffDebuff(this);
		}
		if (buffDebuffUpdateHandler != null) buffDebuffUpdateHandler.Invoke();
	}

	/// <summary>
	/// エンチャントの追加
	/// </summary>
	/// <param name="enchantType">エンチャントの種類</param>
	/// <param name="ratio">確率</param>
	/// <param name="turn">効果ターン</param>
	public void AddEnchant(SlammerEnchantTypes enchantType, float ratio, int turn)
	{
		// A non-positive ratio or turn is ignored before any change is made to the list.
		if (ratio <= 0f || turn <= 0) return;

		// Poison levels only replace upward. Example: with Lv2 listed, adding Lv1 is dropped and
		// adding Lv3 removes Lv2. Adding Lv2 while Lv3 is listed still removes any Lv1 before
		// returning.
		if (enchantType == SlammerEnchantTypes.Poison_Lv1) {
			if (enchantList.Exists(x => x.EnchantType == SlammerEnchantTypes.Poison_Lv2 || x.EnchantType == SlammerEnchantTypes.Poison_Lv3)) {
				// 優先順位が入っている時は通さない
				return;
			}
		} else if (enchantType == SlammerEnchantTypes.Poison_Lv2) {
			// 下位互換削除
			enchantList.RemoveAll(x => x.EnchantType == SlammerEnchantTypes.Poison_Lv1);
			if (enchantList.Exists(x => x.EnchantType == SlammerEnchantTypes.Poison_Lv3)) {
				// 優先順位が入っている時は通さない
				return;
			}
		} else if (enchantType == SlammerEnchantTypes.Poison_Lv3) {
			// 下位互換削除
			enchantList.RemoveAll(x => x.EnchantType == SlammerEnchantTypes.Poison_Lv1 || x.EnchantType == SlammerEnchantTypes.Poison_Lv2);
		}
		
		// An existing entry of the same type is updated through UpdateRatio instead of being added
		// again, so each type appears at most once.
		var statusInfo = enchantList.Find(x => x.EnchantType == enchantType);
		if (statusInfo == null) {
			enchantList.Add(new SlammerEnchant(enchantType, ratio, turn));
		} else {
			statusInfo.UpdateRatio(ratio, turn);
		}

		// The fly text is shown both for a new entry and for an updated one, unless the slammer is
		// hidden.
		ShowEnchantFlyText(enchantType);

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateBuffDebuff(this);
		}
		if (buffDebuffUpdateHandler != null) buffDebuffUpdateHandler();
	}
	
	private void ShowEnchantFlyText(SlammerEnchantTypes enchantType)
	{
		if (IsHide) {
			return;
		}

		switch (enchantType) {
			case SlammerEnchantTypes.Poison_Lv1:
				Singleton<NLParticleManager>.Instance.GenerateFlyText("Enchant 毒", transform.position, Color.magenta, 20);
				break;
			case SlammerEnchantTypes.Poison_Lv2:
				Singleton<NLParticleManager>.Instance.GenerateFlyText("Enchant 猛毒", transform.position, Color.magenta, 20);
				break;
			case SlammerEnchantTypes.Poison_Lv3:
				Singleton<NLParticleManager>.Instance.GenerateFlyText("Enchant 激毒", transform.position, Color.magenta, 20);
				break;
			case SlammerEnchantTypes.Paralysis:
				Singleton<NLParticleManager>.Instance.GenerateFlyText("Enchant 麻痺", transform.position, Color.yellow, 20);
				break;
			case SlammerEnchantTypes.Stun:
				Singleton<NLParticleManager>.Instance.GenerateFlyText("Enchant スタン", transform.position, Color.white, 20);
				break;
		}
	}

	/// <summary>
	/// 属性が攻撃属性であるか
	/// </summary>
	/// <returns><c>true</c>, if attack attribute was matched, <c>false</c> otherwise.</returns>
	/// <param name="attr">調べる属性.</param>
	public bool IsMatchAttackAttribute(int attr)
	{
		// -1 is a wildcard that matches any slammer; it is tested before Parameter, so it matches
		// even when no parameters are set.
		if (attr == -1) {
			return true;
		}

		if (Parameter == null) {
			return false;
		}

		return (Parameter.AttackAttribute == attr);
	}

	/// <summary>
	/// BUFFの追加
	/// </summary>
	/// <param name="statusType">Status type.</param>
	/// <param name="value">Value.</param>
	public void AddBuff(SlammerStatusTypes statusType, float value, int turn)
	{
		// Only a zero value is refused, so a negative value is stored as a buff and lowers the
		// sums returned by the Get...BuffValue methods.
		if (turn <= 0 || value == 0f) return;

		AddBuff(new SlammerStatus(statusType, value, turn));
	}
	
	/// <summary>
	/// Buffの属性別追加
	/// </summary>
	public void AddBuffAttackAtrribute(float value, int turn, int attr)
	{
		if (0 >= turn || 0 == value)
			return;

		// 攻撃属性が合致しているか全属性の場合
		if (Parameter.AttackAttribute == attr || -1 == attr) {
			AddBuff(new SlammerStatus(SlammerStatusTypes.AttackAttribute, value, turn, attr));
		}
	}

	/// <summary>
	/// Buffの属性別追加
	/// </summary>
	public void AddBuffDefenceAtrribute(float value, int turn, int attr)
	{
		if (0 >= turn || 0 == value)
			return;

		AddBuff(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, attr));
	}

	private void AddBuff(SlammerStatus buff)
	{
		// The Effective test drops entries that SlammerStatus already treats as expired, so they
		// never reach the list.
		if (buff == null || !buff.Effective) return;

		buffList.Add(buff);
		ShowBuffFlyText(buff);

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateBuffDebuff(this);
		}
		if (buffDebuffUpdateHandler != null) buffDebuffUpdateHandler();
	}

	/// <summary>
	/// バフの消滅
	/// </summary>
	private void RemoveBuff()
	{
		// RemoveAll returns the number of entries removed, and the UI and event are refreshed only
		// when that number is above zero.
		if (0 < buffList.RemoveAll(x => !x.Effective)) {
			// 消滅
			if (m_StatusInfo) {
				m_StatusInfo.UpdateBuffDebuff(this);
			}
			if (buffDebuffUpdateHandler != null) buffDebuffUpdateHandler();
		}
	}

	/// <summary>
	/// DEBUFF追加
	/// </summary>
	/// <param name="statusType">Status type.</param>
	/// <param name="value">Value.</param>
	public void AddDebuff(SlammerStatusTypes statusType, float value, int turn)
	{
		if (turn <= 0 || value == 0f) return;

		AddDebuff(new SlammerStatus(statusType, value, turn));
	}
	
	/// <summary>
	/// Debuffの属性別追加
	/// </summary>
	public void AddDebuffAttackAtrribute(float value, int turn, int attr)
	{
		if (0 >= turn || 0 == value)
			return;

		// 攻撃属性が合致しているか全属性の場合
		if (Parameter.AttackAttribute == attr || -1 == attr) {
			AddDebuff(new SlammerStatus(SlammerStatusTypes.AttackAttribute, value, turn, attr));
		}
	}

	/// <summary>
	/// DeBuffの属性別追加
	/// </summary>
	public void AddDebuffDefenceAtrribute(float value, int turn, int attr)
	{
		if (0 >= turn || 0 == value)
			return;

		AddDebuff(new SlammerStatus(SlammerStatusTypes.DefenceAttribute, value, turn, attr));
	}

	/// <summary>
	/// デバフの追加
	/// </summary>
	/// <param name="debuff"></param>
	private void AddDebuff(SlammerStatus debuff)
	{
		// Debuffs are stored with their value as given, and the getters subtract them, so a
		// positive debuff value lowers the result.
		if (debuff == null || !debuff.Effective) return;

		deBuffList.Add(debuff);
		ShowDeBuffFlyText(debuff);

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateBuffDebuff(this);
		}
		if (buffDebuffUpdateHandler != null) buffDebuffUpdateHandler();
	}

	/// <summary>
	/// デバフの消滅
	/// </summary>
	private void RemoveDebuff()
	{
		if (0 < deBuffList.RemoveAll(x => !x.Effective)) {
			// 消滅
			if (m_StatusInfo) {
				m_StatusInfo.UpdateBuffDebuff(this);
			}
			if (buffDebuffUpdateHandler != null) buffDebuffUpdateHandler();
		}
	}

	/// <summary>
	/// Example: attack buffs of 0.2 and 0.1 with an attack debuff of 0.15 give 0.15, which Damage
	/// applies as an extra 15% of the base damage.
	/// </summary>
	public float GetAttackBuffValue()
	{
		// 攻撃バフの加算
		float attackBuff = buffList.Where(x => x.StatusType == SlammerStatusTypes.Attack).Sum(x => x.CorrectionValue);
		// 攻撃デバフの加算
		attackBuff -= deBuffList.Where(x => x.StatusType == SlammerStatusTypes.Attack).Sum(x => x.CorrectionValue);
		return attackBuff;
	}

	public float GetAttackAttributeBuffValue(int attackAttr)
	{
		// 属性攻撃バフの加算
		if (-1 == attackAttr)
			return 0;

		// Entries tagged -1 count for every attribute, while a query for -1 returns 0. Example:
		// buffs of 0.3 for attribute 2 and 0.1 for -1, with a debuff of 0.2 for attribute 2, give
		// 0.2 when queried with 2.
		float attributeBuff = buffList.Where(x => (x.StatusType == SlammerStatusTypes.AttackAttribute)
				&& ((x.AttackAttribute == attackAttr) || (-1 == x.AttackAttribute))).Sum(x => x.CorrectionValue);

		// 属性攻撃デバフの加算
		attributeBuff -= deBuffList.Where(x => (x.StatusType == SlammerStatusTypes.AttackAttribute)
				&& ((x.AttackAttribute == attackAttr) || (-1 == x.AttackAttribute))).Sum(x => x.CorrectionValue);

		return attributeBuff;
	}

	public float GetDefenceAttributeBuffValue(int attackAttr)
	{
		// 属性防御バフの加算
		if (-1 == attackAttr)
			return 0;

		// Damage removes this share from the hit: 0.25 removes a quarter, and a negative result
		// adds damage.
		float defenceBuff = buffList.Where(x => (x.StatusType == SlammerStatusTypes.DefenceAttribute)
				&& ((x.AttackAttribute == attackAttr) || (-1 == x.AttackAttribute))).Sum(x => x.CorrectionValue);

		// 属性防御デバフの加算
		defenceBuff -= deBuffList.Where(x => (x.StatusType == SlammerStatusTypes.DefenceAttribute)
				&& ((x.AttackAttribute == attackAttr) || (-1 == x.AttackAttribute))).Sum(x => x.CorrectionValue);

		return defenceBuff;
	}

	public float GetHealBuffValue()
	{
		// 回復バフの加算
		float healBuff = buffList.Where(x => x.StatusType == SlammerStatusTypes.Heal).Sum(x => x.CorrectionValue);
		// 回復デバフの加算
		healBuff -= deBuffList.Where(x => x.StatusType == SlammerStatusTypes.Heal).Sum(x => x.CorrectionValue);
		return healBuff;
	}

	private void ShowBuffFlyText(SlammerStatus buffInfo)
	{
		if (IsHide || buffInfo == null) {
			return;
		}

		// CorrectionValue is shown as a truncated percentage, so 0.255 displays as 25; types
		// without a case here show no text.
		switch (buffInfo.StatusType) {
			case SlammerStatusTypes.HP:
				Singleton<NLParticleManager>.Instance.GenerateFlyText(string.Format("体力{0}%↑", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.red, 20);
				break;
			case SlammerStatusTypes.Attack:
				Singleton<NLParticleManager>.Instance.GenerateFlyText(string.Format("攻撃力{0}%↑", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.red, 20);
				break;
			case SlammerStatusTypes.Heal:
				Singleton<NLParticleManager>.Instance.GenerateFlyText(string.Format("回復力{0}%↑", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.red, 20);
				break;
			case SlammerStatusTypes.AttackAttribute:
				Singleton<NLParticleManager>.Instance.GenerateFlyText(string.Format("属性攻撃{0}%↑", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.red, 20);
				break;
			case SlammerStatusTypes.DefenceAttribute:
				Singleton<NLParticleManager>.Instance.GenerateFlyText(string.Format("{0}耐性{1}%↑", Utility.GetAttributeString(buffInfo.AttackAttribute), (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.red, 20);
				break;
		}
	}
	
	private void ShowDeBuffFlyText(SlammerStatus buffInfo)
	{
		if (IsHide || buffInfo == null) {
			return;
		}

		// Debuffs use the downward fly text in cyan, but with the same percentage rule as buffs.
		switch (buffInfo.StatusType) {
			case SlammerStatusTypes.HP:
				Singleton<NLParticleManager>.Instance.GenerateFlyDownText(string.Format("体力{0}%↓", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.cyan, 20);
				break;
			case SlammerStatusTypes.Attack:
				Singleton<NLParticleManager>.Instance.GenerateFlyDownText(string.Format("攻撃力{0}%↓", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.cyan, 20);
				break;
			case SlammerStatusTypes.Heal:
				Singleton<NLParticleManager>.Instance.GenerateFlyDownText(string.Format("回復力{0}%↓", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.cyan, 20);
				break;
			case SlammerStatusTypes.AttackAttribute:
				Singleton<NLParticleManager>.Instance.GenerateFlyDownText(string.Format("属性攻撃{0}%↓", (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.cyan, 20);
				break;
			case SlammerStatusTypes.DefenceAttribute:
				Singleton<NLParticleManager>.Instance.GenerateFlyDownText(string.Format("{0}耐性{1}%↓", Utility.GetAttributeString(buffInfo.AttackAttribute), (int)(buffInfo.CorrectionValue * 100.0f)), transform.position, Color.cyan, 20);
				break;
		}
	}

	/// <summary>
	/// 毒に侵されます
	/// Enchantが重複する時の強さ判定を行います
	/// </summary>
	public bool Poison(PoisonTypes poisonType, int turn)
	{
		// 強さ判定
		if (IsPoison && poisonType < PoisonLevel) {
			// 上位の毒にかかっているので、毒を受け付けない
			return false;
		}

		// 同じで、残りターンが回復ターンより少ない
		// 毒のリセット判定：毒を受けている状態で、再度受けるなら、ターン判定でターンがいっぱいの時だけリセットする
		if (IsPoison && poisonType == PoisonLevel && turn <= PoisonTurn) {
			// 既に毒にかかっているが、まだ残りターンがある
			return false;
		}
		
		// This turn check runs after the strength checks. Example: with Level2 and 2 turns left,
		// Level2 for 3 turns is accepted, Level2 for 2 is refused, and Level3 for 1 turn replaces
		// it, shortening the count.
		if (turn <= 0) return false;

		// The strength test compares PoisonTypes values numerically, so the enum must give
		// stronger poison a higher value.
		poisonLevel = poisonType;
		poisonTurn = turn;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateStatus(this);
		}
		if (statusUpdateHandler != null) statusUpdateHandler();
		
		return true;
	}

	public bool Paralysis(int turn)
	{
		// ターン判定
		// 同じで、残りターンが回復ターンより少ない
		if (IsParalysis && turn <= ParalysisTurn) {
			// 既に麻痺にかかっているが、まだ残りターンがある
			return false;
		}

		// A new paralysis replaces the current one only when it is longer: with 3 turns left, a
		// new 2 is refused and a new 4 replaces it.
		if (turn <= 0) return false;

		paralysisTurn = turn;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateStatus(this);
		}
		if (statusUpdateHandler != null) statusUpdateHandler();

		return true;
	}

	public bool Stun(int turn)
	{
		// ターン判定
		// 同じで、残りターンが回復ターンより少ない
		if (IsStun && turn <= StunTurn) {
			// 既に状態異常にかかっているが、まだ残りターンがある
			return false;
		}

		// Same rule as Paralysis; a stun of zero or fewer turns is refused even when none is
		// active.
		if (turn <= 0) return false;

		stunTurn = turn;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.UpdateStatus(this);
		}
		if (statusUpdateHandler != null) statusUpdateHandler();

		return true;
	}
#endregion

#region 攻撃系
	/// <summary>
	/// ダメージ表示の更新
	/// </summary>
	public void ResetDamage()
	{
		if (m_SlammerDamage) {
			m_SlammerDamage.ResetDamage();
		}
	}

	/// <summary>
	/// ダメージ処理
	/// </summary>
	/// <param name="attackerSlammer">攻撃者</param>
	/// <param name="attackRatio">攻撃倍率</param>
	/// <param name="damageTime">表示時間</param>
	public virtual void Damage(SlammerComponent attackerSlammer, float attackRatio, float damageTime = 0.6f)
	{
		// Takes the attacker's side, base attack, attribute and both attack buff sums; the defence
		// buff, facing and combo factors come from this slammer when the overload below runs.
		Damage(attackerSlammer.IsEnemy, attackerSlammer.Parameter.Attack, attackerSlammer.Parameter.AttackAttribute, attackRatio, attackerSlammer.GetAttackBuffValue(), attackerSlammer.GetAttackAttributeBuffValue(attackerSlammer.Parameter.AttackAttribute), damageTime);
	}
	
	public virtual void FixedDamage (bool isEnemy, int damage)
	{
		// Same-side damage is ignored. The fixed amount skips every multiplier and is only
		// displayed and reported.
		if (IsEnemy == isEnemy) {
			// 味方
			return;
		}

		// ダメージ表示の処理
		if (m_SlammerDamage) {
			m_SlammerDamage.AddDamage(damage, 0.6f);
		}

		// コールバック処理
		if (damageHandler != null) {
			damageHandler(damage);
		}
	}

	/// <summary>
	/// ダメージ処理
	/// </summary>
	/// <param name="attack">基礎攻撃力</param>
	/// <param name="attr">攻撃属性</param>
	/// <param name="attackRatio">攻撃倍率</param>
	public virtual void Damage (bool isEnemy, int attack, int attr, float attackRatio, float attackBuff, float attributeBuff, float damageTime = 0.6f)
	{
		if (IsEnemy == isEnemy) {
			// 味方
			return;
		}

		// ダメージ計算更新
		// ダメージ = (攻撃力 * 攻撃倍率 * (表裏倍率) + (攻撃力 * 攻撃倍率 * 表裏倍率 * コンボ倍率)) * 属性 + (属性 * (コンボ倍率))
		int damage = 1;
		// Example: attack 100 at ratio 1 with attack buff 0.2 gives 120; face down doubles it to
		// 240; attribute ratio 1.5 gives 360; with no attribute buff and a defence buff of 0.1 it
		// becomes 324; a combo of 2 adds 324 × 0.5 × 2, for 648.
		try {
			// ((発射者の攻撃 * 攻撃力倍率 * バフ) + (発射者の攻撃 * 攻撃倍率 * バフ * コンボ倍率)) * 属性相性 + バフ
			double orgDamage = attack * attackRatio;
		
			// (攻撃バフ分の処理)
			orgDamage += orgDamage * attackBuff;

			// (裏表の処理)
			if (!isObverse) orgDamage *= 2;
		
			// (属性チェック)
			orgDamage *= GetAttributeDamageRatio(attr);
		
			// (属性バフ)
			orgDamage += orgDamage * attributeBuff;
		
			// (防御力のバフ デバフを計算する)
			orgDamage -= orgDamage * GetDefenceAttributeBuffValue(attr);
		
			// (コンボ分の処理)
			if (comboCount > 0) orgDamage += orgDamage * 0.5f * comboCount;

			// The cast truncates toward zero, and anything at or below zero becomes 1, so every
			// accepted hit deals at least 1.
			damage = (int)orgDamage;
			if (damage <= 0) {
				damage = 1;
			}
		} catch (System.Exception e) {
			// Any exception during the calculation falls back to 1 damage, which is still
			// displayed and reported.
			NLDebug.Log(e.Message);
			damage = 1;
		}
		
		// ダメージ表示の処理
		if (m_SlammerDamage) {
			m_SlammerDamage.AddDamage(damage, damageTime);
		}

		// コールバック処理
		if (damageHandler != null) {
			damageHandler(damage);
		}
	}

	/// <summary>
	/// ターン終了後のダメージ処理
	/// </summary>
	public virtual IEnumerator DamageOverTurn()
	{
		// 毒の処理
		if (IsPoison) {
			// Damage per turn is a share of this slammer's HP by poison level, smaller for
			// enemy-side slammers. Example: HP 200 at Level2 on the player side takes 20; HP 30 at
			// Level1 on the enemy side truncates 0.6 to 0, which is raised to 1.
			float ratio = 0f;
			switch (poisonLevel) {
				case PoisonTypes.Level1:
					ratio = IsEnemy ? 0.02f : 0.05f;
					break;
				case PoisonTypes.Level2:
					ratio = IsEnemy ? 0.03f : 0.1f;
					break;
				case PoisonTypes.Level3:
					ratio = IsEnemy ? 0.05f : 0.15f;
					break;
			}

			int damage = (int)(Parameter.HP * ratio);
			if (damage <= 0) damage = 1;
			// Passing the opposite side lets FixedDamage apply damage to this slammer itself.
			FixedDamage(!IsEnemy, damage);

			// ダメージ表示までは体をゆすって待つ
			iTween.ShakePosition(gameObject, iTween.Hash("x", 0.2f, "time", 0.9f));
			// A caller that yields on this coroutine waits one second per poisoned slammer; with
			// no poison the coroutine ends at once.
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// 属性相性によるダメージの倍率の取得
	/// 戻り値を相性倍率とする
	/// </summary>
	/// <param name="attackerAttribute">Attacker attribute.</param>
	private float GetAttributeDamageRatio(int attackerAttribute)
	{
		// Attributes 0 to 4 form a cycle, compared with this slammer's own AttackAttribute.
		// Example: attacker 4 has next 0 and previous 3, so a defender of 0 takes 0.7, a defender
		// of 3 takes 1.5 and any other takes 1.0. Attackers outside 0 to 4, such as -1, always get
		// 1.0.
		if (attackerAttribute < 0 || attackerAttribute > 4) {
			return 1.0f;
		}

		int nextNo = attackerAttribute + 1;
		int prevNo = attackerAttribute - 1;
		if (nextNo > 4) {
			nextNo = 0;
		}
		if (prevNo < 0) {
			prevNo = 4;
		}

		if (nextNo == Parameter.AttackAttribute) {
			return 0.7f;
		}
		if (prevNo == Parameter.AttackAttribute) {
			return 1.5f;
		}

		return 1.0f;
	}
#endregion

#region 各処理

	/// <summary>
	/// 窒息死した時の処理
	/// </summary>
	public virtual void Asphyxia()
	{
		// Only the flag and the status UI change; unlike Dead, the UI objects and events are kept.
		isAsphyxia = true;

		// ステータスを更新する
		if (m_StatusInfo) {
			m_StatusInfo.HideStatus();
		}
	}

	/// <summary>
	/// やられた時の処理
	/// </summary>
	public virtual void Dead()
	{
		// Destroys both UI objects and drops their references, so Update and later calls skip
		// them. Clearing the events means no subscriber hears anything after death. The GameObject
		// itself remains until SlammerDestroy.
		HideSlammer();

		// ダメージ表示の削除
		if (m_SlammerDamage) {
			m_SlammerDamage.DestroyDamage();
			m_SlammerDamage = null;
		}

		// バトルステータスの削除
		if (m_StatusInfo) {
			m_StatusInfo.DestoryInfo();
			m_StatusInfo = null;
		}

		damageHandler = null;
		healHandler = null;
		statusUpdateHandler = null;
		statusInfoUpdateHandler = null;
		buffDebuffUpdateHandler = null;
	}

	public virtual void SlammerDestroy()
	{
		Destroy(gameObject);
	}
#endregion
#region 回復系
	/// <summary>
	/// 回復処理
	/// </summary>
	/// <param name="spawnPosition">出現位置</param>
	public virtual void Heal (Vector3 spawnPosition)
	{
		// 回復修正を回復アイテムがリスポーンする時点で決定する
		int healValue = Parameter.Heal;
		// Example: Heal 50 with a heal buff of 0.2 reports 60. A result of zero or less is raised
		// to 1, and an exception falls back to the unmodified 50. Nothing is stored here; the
		// amount only goes to healHandler.
		try {
			// 応急回復値
			double orgHealValue = Parameter.Heal;
		
			// 応急回復(バフ)分の処理
			float healBuff = GetHealBuffValue();
			orgHealValue += orgHealValue * healBuff;
			
			healValue = (int)orgHealValue;
			if (healValue <= 0) {
				healValue = 1;
			}
		} catch (System.Exception e) {
			NLDebug.Log(e.Message);
			healValue = Parameter.Heal;
		}

		if (healHandler != null) healHandler(healValue);
	}

	public virtual void HealFixedValue(int healValue)
	{
	}

	public virtual void HealRatioValue(float healRatio)
	{
	}
#endregion
#region 移動系
	/// <summary>
	/// 陣から反対側に移動させる
	/// </summary>
	public void OutOfSlammer()
	{
		// The cast starts at twice this slammer's height and sweeps twice its y scale downward,
		// with half its x scale as radius. Only opposing-side slammers found are pushed, so this
		// slammer and its allies stay put.
		List<SlammerComponent> enemies = FindCircleRangeSlammer(
			new Vector3(transform.position.x, transform.position.y * 2f, transform.position.z),
			transform.localScale.x / 2f, transform.localScale.y * 2f);
		foreach (SlammerComponent enemy in enemies) {
			if (enemy.IsEnemy != IsEnemy) {
				// 敵対関係なので、はじく
				enemy.OutOfForce(this);
			}
		}
	}

	public void OutOfMove(SlammerComponent targetSlammer)
	{
		// Moves the slammer at once rather than through physics: one x scale horizontally, away
		// from the target. Example: an offset of (3,0,4) normalizes to (0.6,0,0.8), so an x scale
		// of 2 moves it by (1.2,0,1.6).
		if (targetSlammer == null || targetSlammer.IsEnemy == IsEnemy) {
			return;
		}

		// 移動代理処理
		Vector3 direction = (transform.position - targetSlammer.transform.position).normalized;
		direction.y = 0;
		transform.position += direction * transform.localScale.x;
	}

	public void OutOfForce(SlammerComponent targetSlammer)
	{
		if (targetSlammer == null || targetSlammer.IsEnemy == IsEnemy) {
			return;
		}

		// 移動代理処理
		outOfDirection = (transform.position - targetSlammer.transform.position).normalized;
		outOfDirection *= 5f;
		outOfDirection.y = 0;
		isOutOfForce = true;
	}

	public void ParalysisMove(float time = 0.9f)
	{
		// 移動処理
		iTween.ShakePosition(gameObject, iTween.Hash("x", 0.2f, "time", time));
	}

	public void UpForce()
	{
		isUpForce = true;
	}

	/// <summary>
	/// While moving, no force is added; the disc is only marked to snap face down when FixedUpdate
	/// sees it stop. At rest, it gets the upward reverse knock with its own spin instead.
	/// </summary>
	public void ReverseMove()
	{
		if (IsMoving) {
			// 動いている時は反転させて強制回復
			isObverse = false;
			obverse = false;
			isReverseEffect = true;
		} else {
			// 動いていない時は反発させる
			isReverseForce = true;
		}
	}

	public void WinningMove()
	{
		// The looping punch keeps moving the object along z until its tween is stopped.
		iTween.PunchPosition(gameObject, iTween.Hash("z", 1.5f, "delay", 0.1f, "loopType", "loop", "time", 1f));
	}

	/// <summary>
	/// Slammerのステータスを作成する
	/// </summary>
	protected void GenerateSlammerStatus()
	{
		// Creates the status UI once per slammer, and only when a prefab is set. Its scale follows
		// the x scale, and Update keeps it positioned afterwards.
		if (m_StatusInfo != null || Prefab_StatusUI == null) return;

		// ステータスウィンドウの生成
		GameObject item = (GameObject)Instantiate(Prefab_StatusUI);
		item.transform.SetParent(Singleton<BattleBridgeManager>.Instance.Canvas_SlammerInfo);

		RectTransform rect = item.GetComponent<RectTransform>();
		rect.SetLocalScale(transform.localScale.x, transform.localScale.x, transform.localScale.x);

		Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.localScale.z * 0.7f);
		rect.position = Singleton<BattleBridgeManager>.Instance.WorldToScreenPoint(pos, 8);
		m_StatusInfo = item.GetComponent<BattleStatusInfo>();
	}

	/// <summary>
	/// Slammerのダメージ画面を作成する
	/// </summary>
	protected void GenerateSlammerDamage()
	{
		// Same one-time creation for the damage label, but at unit scale and under the effect
		// canvas; Update keeps it positioned afterwards.
		if (m_SlammerDamage != null || Prefab_DamageUI == null) return;

		// ダメージ表示ウィンドウの生成
		GameObject item = (GameObject)Instantiate(Prefab_DamageUI);
		item.transform.SetParent(Singleton<BattleBridgeManager>.Instance.Canvas_SlammerEffect);

		RectTransform rect = item.GetComponent<RectTransform>();
		rect.localScale = Vector3.one;
		
		Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z + transform.localScale.z * 0.7f);
		rect.position = Singleton<BattleBridgeManager>.Instance.WorldToScreenPoint(pos, 8);
		m_SlammerDamage = item.GetComponent<SlammerDamage>();
	}

	/// <summary>
	/// Slammerの発射準備
	/// </summary>
	/// <param name="pos"></param>
	public virtual void ReadyAttack(Vector3 pos)
	{
		// Must come before Fire: it freezes and hides the body, resets its face, places it and
		// arms allowAttack, so the next Ground contact resolves the attack.
		_Rigidbody.isKinematic = true;
		HideSlammer();

		ResetObverse();
		transform.position = pos;
		transform.rotation = Quaternion.identity;

		if (Singleton<PlayerManager>.Instance.IsStrengthenTap) {
			// Example: a scale of 2 becomes 2.4 in x and z while IsStrengthenTap is set; y keeps
			// its current value either way.
			float relocate = scale * 1.2f;
			transform.SetLocalScale(relocate, transform.localScale.y, relocate);
		} else {
			transform.SetLocalScale(scale, transform.localScale.y, scale);
		}

		// 影の描画
		OnCastShadow();

		allowAttack = true;
	}

	private SlammerComponent FindLowerHpSlammer()
	{
		// Player-side slammers ask EnemyManager. Enemy-side ones scan the player slammers, keep
		// the first on ties, and return null for an empty list or when every Parameter is null.
		if (!IsEnemy) {
			// プレイヤーならば
			return Singleton<EnemyManager>.Instance.GetLowerHPSlammer();
		} else {
			// 敵ならば
			var slammerList = FindEnemySlammer();
			SlammerComponent nearSlammer = null;
			int lower_hp = int.MaxValue;
			foreach (SlammerComponent slammer in slammerList) {
				if (slammer.Parameter != null && lower_hp > slammer.Parameter.HP) {
					lower_hp = slammer.Parameter.HP;
					nearSlammer = slammer;
				}
			}
			return nearSlammer;
		}
	}
	
	private SlammerComponent FindHigherHpSlammer()
	{
		// Mirror of FindLowerHpSlammer, keeping the highest HP and starting the scan from
		// int.MinValue.
		if (!IsEnemy) {
			// プレイヤーならば
			return Singleton<EnemyManager>.Instance.GetHigherHPSlammer();
		} else {
			// 敵ならば
			var slammerList = FindEnemySlammer();
			SlammerComponent farSlammer = null;
			int higher_hp = int.MinValue;
			foreach (SlammerComponent slammer in slammerList) {
				if (slammer.Parameter != null && higher_hp < slammer.Parameter.HP) {
					higher_hp = slammer.Parameter.HP;
					farSlammer = slammer;
				}
			}
			return farSlammer;
		}
	}
	
	private SlammerComponent FindNearestSlammer()
	{
		List<SlammerComponent> slammerList = FindEnemySlammer();
		// Zero doubles as "nothing found yet", so a candidate at exactly zero distance is replaced
		// by the next one checked. Squared distances keep the same order without square roots.
		float distance = 0f;
		float nearestDistance = 0f;
		SlammerComponent nearestSlammer = null;
		
		foreach (SlammerComponent slammer in slammerList) {
			if (slammer && !slammer.IsAsphyxia) {
				distance = (slammer.transform.position - transform.position).sqrMagnitude;
				if (nearestDistance == 0f || nearestDistance > distance) {
					nearestDistance = distance;
					nearestSlammer = slammer;
				}
			}
		}
		
		return nearestSlammer;
	}
	
	private SlammerComponent FindFurthestSlammer()
	{
		List<SlammerComponent> slammerList = FindEnemySlammer();
		float distance = 0f;
		// Uses the same zero sentinel as the nearest search, with the comparison reversed.
		float furthestDistance = 0f;
		SlammerComponent furthestSlammer = null;
		
		foreach (SlammerComponent slammer in slammerList) {
			if (slammer && !slammer.IsAsphyxia) {
				distance = (slammer.transform.position - transform.position).sqrMagnitude;
				if (furthestDistance == 0f || furthestDistance < distance) {
					furthestDistance = distance;
					furthestSlammer = slammer;
				}
			}
		}
		
		return furthestSlammer;
	}

#region 射程系
	/// <summary>
	/// ロックオンモードの攻撃
	/// </summary>
	/// <param name="targetPosition"></param>
	public virtual void LockOnDirectAttack(Vector3 targetPosition)
	{
		// The list is rebuilt on each call. The sphere sweeps from targetPosition downward by its
		// own y, so it reaches world height zero, and only enemy-side slammers are kept, each with
		// its hit point.
		LockOnTargers.Clear();
		
		// トリガー上のRayを発射して対象をすべて取得する
		float radius = transform.localScale.x;
		float distance = targetPosition.y;
		RaycastHit[] hits = Physics.SphereCastAll(targetPosition, radius, Vector3.down, distance, layerMask);

		// 攻撃対象になりうるかを確認する
		// 攻撃対象、ロックオンしているSlammerが攻撃対象に含まれているかを判定する
		foreach (RaycastHit hit in hits) {
			if (hit.collider.isTrigger) {
				continue;
			}
			var target_GameObject = hit.transform.gameObject;
			if (target_GameObject) {
				if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
					if (target_GameObject != gameObject) {
						SlammerComponent Target_Slammer = hit.transform.GetComponent<SlammerComponent>();
						if (Target_Slammer) {
							if (Target_Slammer.IsEnemy) {
								LockOnTargers.Add(new LockOnComponent(hit.point, Target_Slammer));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 発射
	/// </summary>
	public virtual void Fire()
	{
		// Only raises the flag; the launch happens in the next FixedUpdate, on a body that
		// ReadyAttack has already prepared.
		isFire = true;
	}

	/// <summary>
	/// 必殺CDキック
	/// </summary>
	protected virtual IEnumerator FireCriticalDirectAttack(SlammerComponent attackerSlammer, Vector3 point, SlammerCondition addCondition = null)
	{
		// Damage at ratio 2 is dealt before the 0.15-second wait, and the push comes after it.
		// Conditions are applied before the paralysis check, so a paralysis from this very hit
		// already limits the knockback to the upward bump.
		CriticalDirectAttackEffect(point, Vector3.one);
		Damage(attackerSlammer, 2f);

		// はじかれる前に通常攻撃するので、少し待つ
		yield return new WaitForSeconds(0.15f);

		// 攻撃後付加
		if (addCondition != null) {
			if (addCondition.IsPoison) {
				Poison(addCondition.PoisonType, addCondition.PoisonTurn);
			}
			if (addCondition.IsParalysis) {
				Paralysis(addCondition.ParalysisTurn);
			}
			if (addCondition.IsSturn) {
				Stun(addCondition.StunTurn);
			}
		}
		
		// [ルール] 麻痺状態で攻撃を食らった場合は高速移動できない
		if (IsParalysis) {
			isParalysisForce = true;
			yield break;
		}

		// スラマーに攻撃
		criticalDirectAttackDirection = (transform.position - attackerSlammer.transform.position).normalized;
		criticalDirectAttackDirection.y = 0f;
		criticalDirectAttackDirection *= DirectForce;
		criticalDirectAttackDirection.y = DirectUpForce;
		isCriticalDirectForce = true;
	}

	/// <summary>
	/// 必殺CDキック
	/// </summary>
	protected virtual void CriticalDirectAttackForce(SlammerComponent attackerSlammer)
	{
		// [ルール] 麻痺状態で攻撃を食らった場合は高速移動できない
		if (IsParalysis) {
			// Same push as FireCriticalDirectAttack, without the damage, wait or conditions.
			isParalysisForce = true;
			return;
		}
		
		// スラマーに攻撃
		criticalDirectAttackDirection = (transform.position - attackerSlammer.transform.position).normalized;
		criticalDirectAttackDirection.y = 0f;
		criticalDirectAttackDirection *= DirectForce;
		criticalDirectAttackDirection.y = DirectUpForce;
		isCriticalDirectForce = true;
	}

	/// <summary>
	/// 必殺CDキック
	/// </summary>
	protected virtual void CriticalDirectAttackEffect(Vector3 point, Vector3 scale)
	{
		// エフェクトの発生
		Vector3 pos = new Vector3(point.x, 5f, point.z);
		Singleton<NLParticleManager>.Instance.GenerateDirectAttackEffect(pos);
	}

	/// <summary>
	/// 直接攻撃
	/// </summary>
	protected virtual IEnumerator FireDirectAttack(SlammerComponent attackerSlammer, Vector3 point, SlammerCondition addCondition = null)
	{
		// Same sequence as the critical version, but at damage ratio 1 with a 0.1-second wait, and
		// without the forced face-down spin in FixedUpdate.
		DirectAttackEffect(point, Vector3.one);
		Damage(attackerSlammer, 1f);

		// はじかれる前に通常攻撃するので、少し待つ
		yield return new WaitForSeconds(0.1f);

		// 攻撃後付加
		if (addCondition != null) {
			if (addCondition.IsPoison) {
				Poison(addCondition.PoisonType, addCondition.PoisonTurn);
			}
			if (addCondition.IsParalysis) {
				Paralysis(addCondition.ParalysisTurn);
			}
			if (addCondition.IsSturn) {
				Stun(addCondition.StunTurn);
			}
		}
		
		// [ルール] 麻痺状態で攻撃を食らった場合は高速移動できない
		if (IsParalysis) {
			isParalysisForce = true;
			yield break;
		}

		// スラマーに直接攻撃
		directAttackDirection = (transform.position - attackerSlammer.transform.position).normalized;
		directAttackDirection.y = 0f;
		directAttackDirection *= DirectForce;
		directAttackDirection.y = DirectUpForce;
		isDirectForce = true;
	}

	/// <summary>
	/// 直接攻撃
	/// </summary>
	protected virtual void DirectAttackForce(SlammerComponent attackerSlammer)
	{
		// [ルール] 麻痺状態で攻撃を食らった場合は高速移動できない
		if (IsParalysis) {
			// OnCollisionEnter uses this to knock friendly slammers away without damaging them;
			// paralysis again reduces the knock to the upward bump.
			isParalysisForce = true;
			return;
		}

		// スラマーに直接攻撃
		directAttackDirection = (transform.position - attackerSlammer.transform.position).normalized;
		directAttackDirection.y = 0f;
		directAttackDirection *= DirectForce;
		directAttackDirection.y = DirectUpForce;
		isDirectForce = true;
	}

	/// <summary>
	/// 直接攻撃
	/// </summary>
	protected virtual void DirectAttackEffect(Vector3 point, Vector3 scale)
	{
		// エフェクトの発生
		Vector3 pos = new Vector3(point.x, 3f, point.z);
		Singleton<NLParticleManager>.Instance.GenerateDirectAttackEffect(pos);
	}

	/// <summary>
	/// 射程攻撃
	/// </summary>
	public virtual List<CoinSlammerTypes> RangeAttack(List<SlammerComponent> ignoreSlammers, List<BaseCoinSlammer> ignoreCoinSlammers)
	{
		// The effect radius is five times the x scale (2.5, then doubled), centred on the ground
		// below this slammer. The returned list is new and gets no entries in this class, so
		// OnCollisionEnter appends nothing from it here.
		float effectRange = transform.localScale.x * 2.5f;
		float radius = effectRange * 2f;

		List<CoinSlammerTypes> addConditionList = new List<CoinSlammerTypes>();

		// 自分の位置を中心に攻撃
		Vector3 centerPos = new Vector3(transform.position.x, 0f, transform.position.z);
		RangeAttackEffect(centerPos, new Vector3 (radius, radius, radius));

		return addConditionList;
	}

	/// <summary>
	/// 範囲攻撃で上空に飛翔する機能
	/// </summary>
	/// <param name="attackerSlammer"></param>
	/// <param name="pos"></param>
	/// <param name="radius"></param>
	protected virtual void RangeAttackForce(SlammerComponent attackerSlammer, Vector3 pos, float radius)
	{
		// [ルール] 麻痺状態で攻撃を食らった場合は高速移動できない
		if (IsParalysis) {
			// Range knockback is applied as an impulse, so heavier bodies move less than they
			// would from the velocity change used for direct hits.
			isParalysisForce = true;
			return;
		}

		// スラマーに直接攻撃
		rangeAttackDirection = (transform.position - attackerSlammer.transform.position).normalized;
		rangeAttackDirection.y = 0f;
		rangeAttackDirection *= RangeForce;
		rangeAttackDirection.y = RangeUpForce;
		isRangeForce = true;
	}

	/// <summary>
	/// 範囲攻撃
	/// </summary>
	protected virtual void RangeAttackEffect(Vector3 point, Vector3 scale)
	{
		// エフェクトの発生
			Singleton<NLParticleManager>.Instance.GenerateRangeAttackEffect(point);
	}

	/// <summary>
	/// 射程判定内のスラマーのリストを取得
	/// </summary>
	/// <returns>射程内のスラマー</returns>
	/// <param name="hypocenter">Hypocenter.</param>
	/// <param name="radius">Radius.</param>
	/// <param name="distance">Distance.</param>
	private List<SlammerComponent> FindCircleRangeSlammer(Vector3 hypocenter, float radius, float distance)
	{
		List<SlammerComponent> result = new List<SlammerComponent>();
		
		// 当たり判定で検出する
		RaycastHit[] hits = Physics.SphereCastAll(hypocenter, radius, Vector3.down, distance, layerMask);
		foreach (RaycastHit hit in hits) {
			if (hit.collider.isTrigger) {
				continue;
			}
			var target_GameObject = hit.transform.gameObject;
			if (target_GameObject) {
				if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
					SlammerComponent Target_CoinSlammer = hit.transform.GetComponent<SlammerComponent>();
					if (Target_CoinSlammer) {
						result.Add(Target_CoinSlammer);
					}
				}
			}
		}
		
		// 射程内コインスラマーを返却する
		return result;
	}
	
	/// <summary>
	/// 射程内にいるスラマーのみを表示する
	/// </summary>
	/// <param name="isForward">正面</param>
	/// <param name="isBack">背面</param>
	/// <param name="isRight">右</param>
	/// <param name="isLeft">左</param>
	/// <param name="rotate">向き</param>
	private List<SlammerComponent> FindLineRangeSlammer(bool isForward, bool isBack, bool isRight, bool isLeft, Quaternion rotate)
	{
		List<SlammerComponent> lineSlammerList = new List<SlammerComponent>();
		float distance = 20f;														// 前後左右のスラマー一列の距離
		float z_Half = transform.lossyScale.x * 0.5f;								// ハーフ値

		// Half extents are half the world x scale on all three axes. Slammers overlapping this one
		// are gathered first; then each requested direction casts the box up to 20 units, and
		// Contains keeps each slammer in the list only once.
		if (isForward || isBack || isRight || isLeft) {
			Collider[] colliders = Physics.OverlapBox(transform.position, Vector3.one * z_Half, transform.rotation, layerMask);
			foreach (Collider collider in colliders) {
				if (collider.isTrigger) {
					continue;
				}
				var target_GameObject = collider.gameObject;
				if (target_GameObject) {
					if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
						SlammerComponent Target_Slammer = target_GameObject.GetComponent<SlammerComponent>();
						if (Target_Slammer && !lineSlammerList.Contains(Target_Slammer)) {
							lineSlammerList.Add(Target_Slammer);
						}
					}
				}
			}
		}

		// 画面に当たる移動
		if (isForward) {
			// The cast direction is rotated by rotate, while the box orientation stays at
			// identity.
			RaycastHit[] hits = Physics.BoxCastAll(transform.position, Vector3.one * z_Half, rotate * Vector3.forward, Quaternion.identity, distance, layerMask);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.isTrigger) {
					continue;
				}
				var target_GameObject = hit.transform.gameObject;
				if (target_GameObject) {
					if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
						SlammerComponent Target_Slammer = target_GameObject.GetComponent<SlammerComponent>();
						if (Target_Slammer && !lineSlammerList.Contains(Target_Slammer)) {
							lineSlammerList.Add(Target_Slammer);
						}
					}
				}
			}
		}
		if (isBack) {
			RaycastHit[] hits = Physics.BoxCastAll(transform.position, Vector3.one * z_Half, rotate * Vector3.back, Quaternion.identity, distance, layerMask);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.isTrigger) {
					continue;
				}
				var target_GameObject = hit.transform.gameObject;
				if (target_GameObject) {
					if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
						SlammerComponent Target_Slammer = target_GameObject.GetComponent<SlammerComponent>();
						if (Target_Slammer && !lineSlammerList.Contains(Target_Slammer)) {
							lineSlammerList.Add(Target_Slammer);
						}
					}
				}
			}
		}
		if (isRight) {
			RaycastHit[] hits = Physics.BoxCastAll(transform.position, Vector3.one * z_Half, rotate * Vector3.right, Quaternion.identity, distance, layerMask);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.isTrigger) {
					continue;
				}
				var target_GameObject = hit.transform.gameObject;
				if (target_GameObject) {
					if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
						SlammerComponent Target_Slammer = target_GameObject.GetComponent<SlammerComponent>();
						if (Target_Slammer && !lineSlammerList.Contains(Target_Slammer)) {
							lineSlammerList.Add(Target_Slammer);
						}
					}
				}
			}
		}
		if (isLeft) {
			RaycastHit[] hits = Physics.BoxCastAll(transform.position, Vector3.one * z_Half, rotate * Vector3.left, Quaternion.identity, distance, layerMask);
			foreach (RaycastHit hit in hits) {
				if (hit.collider.isTrigger) {
					continue;
				}
				var target_GameObject = hit.transform.gameObject;
				if (target_GameObject) {
					if (target_GameObject.tag == "SlammerEnemy" || target_GameObject.tag == "SlammerPlayer") {
						SlammerComponent Target_Slammer = target_GameObject.GetComponent<SlammerComponent>();
						if (Target_Slammer && !lineSlammerList.Contains(Target_Slammer)) {
							lineSlammerList.Add(Target_Slammer);
						}
					}
				}
			}
		}

		return lineSlammerList;
	}

	/// <summary>
	/// 相手側のスラマーを取得
	/// </summary>
	private List<SlammerComponent> FindEnemySlammer()
	{
		List<SlammerComponent> slammerList = new List<SlammerComponent>();
		// The empty list created above is replaced in both branches, so the result is exactly what
		// the manager returns.
		if (IsEnemy) {
			slammerList = Singleton<PlayerManager>.Instance.GetAllPlayerSlammer();
		} else {
			slammerList = Singleton<EnemyManager>.Instance.GetAllEnemySlammer();
		}
		return slammerList;
	}

	/// <summary>
	/// 味方側のスラマーを取得
	/// </summary>
	private List<SlammerComponent> FindFriendSlammer()
	{
		List<SlammerComponent> slammerList = new List<SlammerComponent>();
		if (IsEnemy) {
			slammerList = Singleton<EnemyManager>.Instance.GetAllEnemySlammer();
		} else {
			slammerList = Singleton<PlayerManager>.Instance.GetAllPlayerSlammer();
		}
		return slammerList;
	}
#endregion
#endregion
}
