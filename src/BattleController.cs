/*
 * Turns touch input into player attacks during the player's turn. Update reads the first touch and
 * converts it to a world point. If that point lies within the stage, Update readies the current
 * attacker and raises a flag. FixedUpdate consumes that flag: it fires the coin, ends that
 * attacker's move, and picks the next attacker after attackWaitTime. During fever, any tap inside
 * the stage triggers a fever attack instead. Lean Touch swipes that start on a player icon run a
 * skill coroutine, and holds on an icon show unit info until the finger is released.
 */
using UnityEngine;

public class BattleController : MonoBehaviour
{
	/// <summary>
	/// Seconds after a shot before AttackWait re-enables input for the next attacker.
	/// </summary>
	[SerializeField]
	protected float attackWaitTime = 0.5f;

	/// <summary>
	/// Minimum gap between a shot or skill and the next skill, e.g. a shot fired at time 10.0
	/// blocks skills until 10.5.
	/// </summary>
	[SerializeField]
	protected float skillCoolDownTime = 0.5f;
	[SerializeField]
	private BattleUnitInfoController unitInfoController;

	/// <summary>
	/// True while taps, swipes and attacker swaps are accepted; cleared when a shot is readied, on
	/// TurnElapsed, and while a skill runs.
	/// </summary>
	protected bool isActive = false;
	/// <summary>
	/// Set by Update and consumed once by FixedUpdate, so the coin is fired on a physics step.
	/// </summary>
	protected bool attack = false;

	/// <summary>
	/// Set when the turn has ended; FixedUpdate then waits until lastAttackTime has passed and the
	/// players are asleep before ending the player attack phase.
	/// </summary>
	protected bool lastAttack = false;
	protected float lastAttackTime = 0.0f;

	protected float skillEnableTime;

	protected bool skillAttack = false;

    //　自身のコイン
	protected SlammerPlayer attackerSlammer;

	/// <summary>
	/// Set once a shot has been readied and reset by ReadyAttack; BeforeAttack reports true only
	/// between those two points while input is active.
	/// </summary>
	protected bool isAttack = false;

	public bool IsActive{
		get{ return isActive;}
	}

	public bool BeforeAttack{
		get{ return !isAttack && isActive;}
	}

	void Start(){
		Lean.LeanTouch.Instance.HeldThreshold = 0.4f;
	}

	void Update(){
		// アプリケーション終了ダイアログ表示中
		if(Singleton<GameManager>.Instance.ShowApplicationQuitWindow){
			return;
		}

		// バトルのアクティブを確認
		if(!Singleton<BattleBridgeManager>.Instance.IsActive){
			return;
		}

		if(!Singleton<BattleBridgeManager>.Instance.PlayerTurn){
			return;
		}

        //　スロット、FEVER中する場合、attackerSlammer は null のため、ここの条件判定を行わないと
        // IOS 10.3.3 で　attackerSlammer は null参照エラーが起きてアプリがクラッシュする
        if (Singleton<BattleBridgeManager>.Instance.IsSlot) {
            return;
        }

        if (Singleton<BattleBridgeManager>.Instance.IsFeverTime){
		    // Only the first touch in its Began phase counts, so a finger held down does not
		    // repeat attacks.
		    if(Input.touchCount > 0){
			    Touch touch = Input.GetTouch(0);
			    if(touch.phase == TouchPhase.Began){
				    Vector3 tapPostition = touch.position;
				    tapPostition = Singleton<BattleBridgeManager>.Instance.ScreenToWorldPoint(tapPostition);
				    // The fever tap is flattened to height 0, while a normal shot uses height 3
				    // before the stage check.
				    tapPostition.y = 0.0f;
                    // FEVERタイムは攻撃者に関係なくタップすれば攻撃可能
				    if (CanAttack(tapPostition,attackerSlammer)){
					    Singleton<CoinSlammerManager>.Instance.FeverTapAttack(tapPostition);
				    }
				}
		    }
        }
        else {
            // Fever突入演出中にタブで攻撃出来るのでReturnする
            if (Singleton<BattleBridgeManager>.Instance.IsStartFever) {
                return;
            }

            var attacker = attackerSlammer;

            // null 参照エラー防止
            if (!attacker) {
                return;
            }

            //　キャラクター情報表示中は攻撃できなくする
            if(unitInfoController.IsShow){
                return;
            }

            if (isActive)
            {
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        Vector3 tapPostition = touch.position;
                        tapPostition = Singleton<BattleBridgeManager>.Instance.ScreenToWorldPoint(tapPostition);
                        tapPostition.y = 3.0f;
                        if (CanAttack(tapPostition, attacker))
                        {
                            // Clearing isActive blocks further taps until AttackWait or
                            // ReadyAttack restores it, and attack hands the shot to FixedUpdate.
                            isActive = false;
                            attack = true;
                            isAttack = true;

                            attacker.ReadyAttack(tapPostition);
                        }
                    }
                }
            }

        }

    }

	void FixedUpdate (){
		//前回の攻撃から数秒経過した場合、数秒後にDead演出を一体ずつ再生するコルーチン
		//FixedUpdateを利用して、一定のタイミングで実行して演出の再生順を一定にする
		if(lastAttack && Time.time > lastAttackTime && Singleton<PlayerManager>.Instance.CheckSleep()){
			// Cleared first so FinishPlayerAttack runs once per turn end.
			lastAttack = false;
			Singleton<BattleBridgeManager>.Instance.FinishPlayerAttack ();
		}

		// 攻撃するコインを射出する
		if (attack){
			// The skill cooldown starts from the moment the coin is fired.
			skillEnableTime = Time.time + skillCoolDownTime;
			attack = false;
			attackerSlammer.Fire();

            Singleton<PlayerManager>.Instance.FinishAttack (attackerSlammer.PlayerNo);
			// At turn end the finish is deferred by at least 2 seconds, e.g. a shot fired at 12.0
			// ends the turn no sooner than 14.0.
			if(Singleton<PlayerManager>.Instance.IsTurnEnd()){
				lastAttack = true;
				lastAttackTime = Time.time + 2.0f;
				Singleton<PlayerManager>.Instance.DisableSlotBetButton();
			}

			// Only when the turn continues is the next attacker fetched. Input is then re-enabled
			// after attackWaitTime; Invoke finds AttackWait by its name string.
			if (!lastAttack)
			{
				attackerSlammer = Singleton<PlayerManager>.Instance.GetAttacker ();
				Invoke ("AttackWait", attackWaitTime);
			}

		}
	}

	/// <summary>
	/// Asks the bridge whether the position, with a radius, fits the stage rect. The radius is half
	/// the attacker's SlammerScale (e.g. scale 1.4 gives 0.7), or 0.6 when there is no attacker.
	/// </summary>
	private bool CanAttack(Vector3 attackPosition,SlammerPlayer attackPlayer){
		float radius = 0.6f;
		if(attackPlayer != null){
			radius = attackPlayer.SlammerScale / 2;
		}
		return Singleton<BattleBridgeManager>.Instance.IsStageRectContains (attackPosition , radius);
	}
	public void AttackWait(){
		isActive = true;
	}

	public void TurnElapsed(){
		isActive = false;
	}

	/// <summary>
	/// Starts an attack cycle. With no attacker left, it ends the player attack at once and returns
	/// false; otherwise it resets isAttack and enables input.
	/// </summary>
	public bool ReadyAttack(){
		attackerSlammer = Singleton<PlayerManager>.Instance.GetAttacker ();
		if (attackerSlammer == null) {
			isActive = false;
			Singleton<BattleBridgeManager>.Instance.FinishPlayerAttack ();
			return false;
		}

		isAttack = false;
		isActive = true;
		return true;
	}

	/// <summary>
	/// Swaps the current attacker for the player with playerNo while input is open; it does nothing
	/// if that player is already the attacker or GetAttacker finds no slammer.
	/// </summary>
	public void PlayerButtonTapped(int playerNo){
		if(!isActive) {
			return;
		}
		if (!Singleton<BattleBridgeManager>.Instance.PlayerTurn) {
			return;
		}
		if(Singleton<BattleBridgeManager>.Instance.IsStartFever) {
			return;
		}

		if (attackerSlammer && attackerSlammer.PlayerNo != playerNo) {
			var targetSlammer = Singleton<PlayerManager>.Instance.GetAttacker (playerNo);
			if (targetSlammer) {
				Singleton<PlayerManager>.Instance.ChangeAttacker (attackerSlammer.PlayerNo, targetSlammer.PlayerNo);
				attackerSlammer = targetSlammer;
			}
		}
	}

	/// <summary>
	/// Runs a skill in sequence: input and slot bets are disabled, the player's skill plays, and
	/// there is a 0.75s pause when FinishDamage returns true. Enemy deaths follow; if all enemies
	/// are dead the skill attack is finished. Otherwise a living party takes an enemy counter, and
	/// a player death there calls PlayerDead and stops.
	/// </summary>
	private System.Collections.IEnumerator SkillFire(int playerNo){
		isActive = false;
		Singleton<PlayerManager>.Instance.DisableSlotBetButton();

		yield return StartCoroutine (Singleton<PlayerManager>.Instance.SkillFire (playerNo));

		if (Singleton<EnemyManager>.Instance.FinishDamage()) {
			yield return new WaitForSeconds (0.75f);
		}

		yield return StartCoroutine (Singleton<EnemyManager> .Instance .DeadEnemy ());
		if (Singleton<EnemyManager>.Instance.IsDead) {
			Singleton<PlayerManager>.Instance.FinishAttackAll ();
			Singleton<BattleBridgeManager> .Instance .FinishSkillAttack ();
			yield break;
		}

		if (!Singleton<PlayerManager>.Instance.IsDead) {
			// 敵の反撃
			yield return StartCoroutine (Singleton<EnemyManager> .Instance .SkillAttackCounterAction ());
			if (Singleton<PlayerManager> .Instance .IsDead) {
				Singleton<BattleBridgeManager> .Instance .PlayerDead ();
				yield break;
			}
		}

		// Slot betting is restored only if the bridge still allows it, and input reopens last.
		if (Singleton<BattleBridgeManager>.Instance.CanSlotBet) {
			Singleton<PlayerManager>.Instance.EnableSlotBetButton();
		}
		isActive = true;
	}

	//Lean.LeanTouchのフィンガーイベント
	protected virtual void OnEnable (){
		Lean.LeanTouch.OnFingerSwipe += OnfingerSwipe;
		Lean.LeanTouch.OnFingerHeldDown += OnFingerHeldDown;
		Lean.LeanTouch.OnFingerHeldUp += OnFingerHeldUp;
		// The hold threshold is 0.4s while enabled and goes back to 1.0 on disable.
		Lean.LeanTouch.Instance.HeldThreshold = 0.4f;
	}

	protected virtual void OnDisable(){
		Lean.LeanTouch.OnFingerSwipe -= OnfingerSwipe;
		Lean.LeanTouch.OnFingerHeldDown -= OnFingerHeldDown;
		Lean.LeanTouch.OnFingerHeldUp -= OnFingerHeldUp;
		Lean.LeanTouch.Instance.HeldThreshold = 1.0f;
	}
	//Lean.LeanTouchのフィンガーイベント処理
	private void OnfingerSwipe(Lean.LeanFinger finger){
		if(!Singleton<BattleBridgeManager>.Instance.IsActive){
			return;
		}
		if (!Singleton<BattleBridgeManager>.Instance.PlayerTurn) {
			return;
		}
		if(Singleton<BattleBridgeManager>.Instance.IsStartFever) {
			return;
		}

		if (!isActive) {
			return;
		}

		if(unitInfoController.IsShow){
			return;
		}

		// プレイヤーの召喚状態
		if(!Singleton<PlayerManager>.Instance.IsActive){
			return;
		}

		// スキル使用可能なプレイヤーか
		if(!Singleton<PlayerManager>.Instance.SkillReady()){
			return;
		}

		// Uses the swipe's start point, so the swipe must begin on a player icon. skillEnableTime
		// enforces the cooldown between skills.
		BattlePlayerIcon tapIcon = GetRaycastIcon(finger.StartScreenPosition);
		if(tapIcon != null && skillEnableTime < Time.time){
			// Set before the coroutine starts, so a second swipe cannot fire another skill within
			// the cooldown.
			skillEnableTime = Time.time + skillCoolDownTime;
			StartCoroutine (SkillFire (tapIcon.PlayerNo));
		}
	}

	//Lean.LeanTouchのフィンガーイベント処理
	private void OnFingerHeldDown(Lean.LeanFinger finger){
		if(!Singleton<BattleBridgeManager>.Instance.IsActive){
			return;
		}
		if (!Singleton<BattleBridgeManager>.Instance.PlayerTurn) {
			return;
		}
		if(Singleton<BattleBridgeManager>.Instance.IsStartFever) {
			return;
		}

		// ユニット情報表示中
		if (unitInfoController.IsShow){
			return;
		}

		BattlePlayerIcon tapIcon = GetRaycastIcon(finger.StartScreenPosition);
		if(tapIcon){
			SlammerPlayer slammer = Singleton<PlayerManager>.Instance.GetPlayerOfNo(tapIcon.PlayerNo);
			if(slammer != null){
				unitInfoController.SetInfo(slammer);
				// finger.Index is passed so that OnFingerHeldUp can hide the panel for the same
				// finger.
				unitInfoController.Show(finger.Index);
			}
		}
	}

	//Lean.LeanTouchのフィンガーイベント処理
	private void OnFingerHeldUp(Lean.LeanFinger finger){
		if(unitInfoController.IsShow){
			unitInfoController.Hide(finger.Index);
		}
	}

	//Raycastし、スキルアイコンを返す
	private BattlePlayerIcon GetRaycastIcon(Vector2 pos){
		// Raycasts all UI under the point and takes the first hit tagged BattleIcon. RaycastResult
		// is a struct, so a miss yields a default value whose gameObject is null.
		BattlePlayerIcon returnIcon = null;
		var ped = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		ped.position = pos;
		var result = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> ();
		UnityEngine.EventSystems.EventSystem.current.RaycastAll (ped, result);
		UnityEngine.EventSystems.RaycastResult hitObj = result.Find (x => x.gameObject.CompareTag ("BattleIcon") == true);
		if (hitObj.gameObject != null){
			returnIcon = hitObj.gameObject.GetComponent<BattlePlayerIcon>();
		}
		return returnIcon;
	}
}
