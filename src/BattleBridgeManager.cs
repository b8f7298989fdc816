using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// バトルの橋渡し管理
/// The coins, slammers and effects talk to this one object; it answers the battle's state from the scene's
/// IBattleManager, maps between the board (the battle camera's world) and the UI canvases (the UI camera's world),
/// shows the logos and holds the stage rectangle (x, z of the board: Rect x/width along x, y/height along z).
/// </summary>
public class BattleBridgeManager : Singleton<BattleBridgeManager>
{
	#region scene objects

	[SerializeField] Camera battleCamera;				// 盤面を写すカメラ (BattleCamera)
	[SerializeField] Camera uiCamera;					// UIのカメラ (MainCamera)

	public Transform Canvas_FrontParticle;				// 前面パーティクル・テキストのキャンバス
	public Transform Canvas_SlammerEffect;				// スラマー上の演出のキャンバス
	public Transform Canvas_SlammerInfo;				// スラマー情報のキャンバス

	public Transform NormalTreasureTarget;				// 宝箱の移動先 (ノーマル)
	public Transform RareTreasureTarget;				// 宝箱の移動先 (レア)

	public Texture EmptyBattleTexture;					// 背景が無い時のテクスチャ
	public Texture DarkBattleTexture;					// 暗闇ステージのテクスチャ
	public Sprite EmptyBattleSprite;					// 背景が無い時の画像

	public GameObject Prefab_PlayerSlammer;				// プレイヤーのスラマー
	public GameObject Prefab_EnemySlammer;				// 敵のスラマー
	public GameObject Prefab_ComboEffect;				// コンボ有効時間の演出

	[SerializeField] GameObject initializeLoading;		// 初期化中のロード画面
	[SerializeField] Text loadingStageNameText;
	[SerializeField] Text loadingQuestNameText;
	[SerializeField] GameObject startLogo;				// 開始ロゴ
	[SerializeField] GameObject turnLogo;				// ターンロゴ
	[SerializeField] GameObject warningLogo;			// 警告ロゴ
	[SerializeField] GameObject nextStageLogo;			// 次のステージロゴ
	[SerializeField] Text nextStageText;
	[SerializeField] GameObject winLogo;				// 勝利ロゴ
	[SerializeField] GameObject gameOverLogo;			// ゲームオーバーロゴ
	[SerializeField] GameObject fillLight;				// 盤面の補助ライト

	#endregion

	#region settings

	[SerializeField] Rect stageRect = new Rect(14.6f, 13.925f, 10.8f, 12.15f);	// 盤面 (x, z)
	[SerializeField] float sleepMagnitude = 0.01f;		// これ未満の速度の2乗は静止とみなす
	[SerializeField] float playerSlammerScale = 2.0f;	// プレイヤースラマーの直径
	[SerializeField] float enemySlammerScale = 2.0f;	// 敵スラマーの直径 (サイズ1)
	[SerializeField] float slammerThickness = 0.2f;		// スラマーの厚み
	[SerializeField] List<int> manTypes = new List<int>();		// 男性のタイプ
	[SerializeField] List<int> womanTypes = new List<int>();	// 女性のタイプ

	#endregion

	private IBattleManager battleManager;
	private bool isDark;
	private Vector3 cameraBasePosition;
	private bool isShaking;

	/// <summary>
	/// シーンのバトル管理 (BattleManager / TutorialManager)
	/// </summary>
	private IBattleManager BattleManager
	{
		get {
			if (battleManager == null) {
				battleManager = FindObjectOfType<IBattleManager>();
			}
			return battleManager;
		}
	}

	void Awake()
	{
		HideAllLogo();
		HideInitializeLoading();
	}

	#region IBattleManager forwarding

	public bool IsActive { get { return BattleManager != null && BattleManager.IsActive; } }
	public bool PlayerTurn { get { return BattleManager != null && BattleManager.PlayerTurn; } }
	public bool IsFeverTime { get { return BattleManager != null && BattleManager.IsFeverTime; } }
	public bool IsStartFever { get { return BattleManager != null && BattleManager.IsStartFever; } }
	public bool IsSlot { get { return BattleManager != null && BattleManager.IsSlot; } }
	public bool IsMaxSlotBetCount { get { return BattleManager != null && BattleManager.IsMaxSlotBetCount; } }
	public bool CanSlotBet { get { return BattleManager != null && BattleManager.CanSlotBet; } }

	public void FinishPlayerAttack() { BattleManager.FinishPlayerAttack(); }
	public void FinishSkillAttack() { BattleManager.FinishSkillAttack(); }
	public void PlayerDead() { BattleManager.PlayerDead(); }
	public void EnemyAsphyxia() { BattleManager.EnemyAsphyxia(); }

	public IEnumerator DropUnit(int dropUnitId, Vector3 dropPosition)
	{
		return BattleManager.DropUnit(dropUnitId, dropPosition);
	}

	public void AddFeverPoint(int point) { BattleManager.AddFeverPoint(point); }
	public void AddFeverPointRatio(float ratio) { BattleManager.AddFeverPointRatio(ratio); }

	public void AddSlotBetCount(int betCount) { BattleManager.AddSlotBetCount(betCount); }
	public void StartSlot() { BattleManager.StartSlot(); }
	public void EndSlot() { BattleManager.EndSlot(); }

	/// <summary>
	/// 暗闇ステージ中か (コインの状態演出は移動中だけ見える)。Nothing in the game starts one yet: the battle
	/// manager's dark-stage hooks have no caller, so they are reached through StartDarkStage / EndDarkStage here.
	/// </summary>
	public bool IsDark { get { return isDark; } }

	public void StartDarkStage()
	{
		isDark = true;
		BattleManager.StartDarkStage();
	}

	public void EndDarkStage()
	{
		isDark = false;
		BattleManager.EndDarkStage();
	}

	#endregion

	#region logos

	public void ShowInitializeLoading(string stageName, string questName)
	{
		loadingStageNameText.text = stageName;
		loadingQuestNameText.text = questName;
		initializeLoading.SetActive(true);
	}

	public void HideInitializeLoading() { initializeLoading.SetActive(false); }

	public void ShowStartLogo() { startLogo.SetActive(true); }
	public void HideStartLogo() { startLogo.SetActive(false); }
	public void ShowTurnLogo() { turnLogo.SetActive(true); }
	public void HideTurnLogo() { turnLogo.SetActive(false); }
	public void ShowWarning() { warningLogo.SetActive(true); }
	public void HideWarning() { warningLogo.SetActive(false); }

	/// <summary>
	/// 次のステージロゴ (stage は 1 から)
	/// </summary>
	public void ShowNextStageLogo(int stage, int totalStage)
	{
		nextStageText.text = string.Format("BATTLE {0} / {1}", stage, totalStage);
		nextStageLogo.SetActive(true);
	}

	public void HideNextStageLogo() { nextStageLogo.SetActive(false); }
	public void ShowWinLogo() { winLogo.SetActive(true); }
	public void HideWinLogo() { winLogo.SetActive(false); }
	public void ShowGameOverLogo() { gameOverLogo.SetActive(true); }
	public void HideGameOverLogo() { gameOverLogo.SetActive(false); }

	public void HideAllLogo()
	{
		HideStartLogo();
		HideTurnLogo();
		HideWarning();
		HideNextStageLogo();
		HideWinLogo();
		HideGameOverLogo();
	}

	/// <summary>
	/// 盤面の補助ライトを落とす (true) / 点ける (false)
	/// </summary>
	public void FillLightDown(bool down)
	{
		fillLight.SetActive(!down);
	}

	#endregion

	#region camera

	/// <summary>
	/// 画面の点 → 盤面 (y=0 の面) の点
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 screenPosition)
	{
		Transform t = battleCamera.transform;
		// The distance along the camera's axis at which its ray through the centre meets the board.
		float depth = t.forward.y < 0f ? t.position.y / -t.forward.y : t.position.y;
		return battleCamera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, depth));
	}

	/// <summary>
	/// 盤面の点 → UIキャンバス上の点 (UIカメラから z の距離)
	/// </summary>
	public Vector3 WorldToScreenPoint(Vector3 worldPosition, float z)
	{
		Vector3 screen = battleCamera.WorldToScreenPoint(worldPosition);
		return uiCamera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, z));
	}

	/// <summary>
	/// 盤面カメラを揺らす
	/// </summary>
	public void ShakeCamera(float delay, float amount, float time)
	{
		if (!isShaking) {
			cameraBasePosition = battleCamera.transform.position;
			isShaking = true;
		}
		iTween.ShakePosition(battleCamera.gameObject, iTween.Hash("amount", new Vector3(amount, 0f, amount), "time", time, "delay", delay, "oncomplete", "ShakeCompleted", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// 揺れを止めて元の位置に戻す
	/// </summary>
	public void ResetShakeCamera()
	{
		iTween.Stop(battleCamera.gameObject, "shake");
		ShakeCompleted();
	}

	void ShakeCompleted()
	{
		if (isShaking) {
			battleCamera.transform.position = cameraBasePosition;
			isShaking = false;
		}
	}

	#endregion

	#region stage

	/// <summary>
	/// 盤面の範囲 (x: x〜xMax, z: y〜yMax)
	/// </summary>
	public Rect StageRect { get { return stageRect; } }

	/// <summary>
	/// 半径 radius の円が盤面に収まるか
	/// </summary>
	public bool IsStageRectContains(Vector3 position, float radius)
	{
		return position.x - radius >= stageRect.xMin && position.x + radius <= stageRect.xMax
			&& position.z - radius >= stageRect.yMin && position.z + radius <= stageRect.yMax;
	}

	/// <summary>
	/// スラマー (大きさ scale) が盤面からはみ出さない位置に収める
	/// </summary>
	public Vector3 LimitOriginalSlammerPosition(Vector3 position, Vector3 scale)
	{
		float rx = scale.x * 0.5f;
		float rz = scale.z * 0.5f;
		position.x = Mathf.Clamp(position.x, stageRect.xMin + rx, stageRect.xMax - rx);
		position.z = Mathf.Clamp(position.z, stageRect.yMin + rz, stageRect.yMax - rz);
		return position;
	}

	/// <summary>
	/// 速度の2乗がこれ未満なら静止とみなす
	/// </summary>
	public bool IsSleepMagnitude(float sqrMagnitude)
	{
		return sqrMagnitude < sleepMagnitude;
	}

	#endregion

	#region slammer

	/// <summary>
	/// プレイヤーのスラマーを生成する
	/// </summary>
	public SlammerComponent GenerateSlammer(UnitCoreData unit, Transform parent, Vector3 position, int playerNo)
	{
		GameObject go = (GameObject)Instantiate(Prefab_PlayerSlammer);
		go.name = "Slammer" + playerNo;
		go.tag = "SlammerPlayer";
		go.transform.SetParent(parent, false);
		go.transform.position = position;
		go.transform.localScale = new Vector3(playerSlammerScale, slammerThickness, playerSlammerScale);

		SlammerComponent slammer = go.GetComponent<SlammerComponent>();
		UnitCharacterData character = unit.UnitCharacter;
		SlammerParameter param = new SlammerParameter(1, 1f, unit.TotalHp, unit.TotalAttack, unit.TotalHeal,
			character.CharacterParam.attribute, character.TypeParam.type_id, 0, false);
		slammer.InitSlammer(param, ComboEffect(go), LayerNo.PLAYER_SLAMMER);
		slammer.PlayerNo = playerNo;
		slammer.IsEnemy = false;
		slammer.Scale = playerSlammerScale;
		return slammer;
	}

	/// <summary>
	/// 敵のスラマーを生成する (位置は盤面の中心からの x, z)
	/// </summary>
	public SlammerComponent GenerateSlammer(Transform parent, EnemyData enemy, UnitCharacterData unit)
	{
		GameObject go = (GameObject)Instantiate(Prefab_EnemySlammer);
		go.name = "EnemySlammer" + enemy.UnitID;
		go.tag = "SlammerEnemy";
		go.transform.SetParent(parent, false);
		// SlammerSize 1 is the normal size and 2 the large one.
		float scale = enemySlammerScale * (enemy.SlammerSize == 2 ? 1.5f : 1f);
		go.transform.position = new Vector3(stageRect.center.x + enemy.PositionX, slammerThickness * 0.5f, stageRect.center.y + enemy.PositionY);
		go.transform.localScale = new Vector3(scale, slammerThickness, scale);

		SlammerComponent slammer = go.GetComponent<SlammerComponent>();
		int attribute = unit != null ? unit.CharacterParam.attribute : UnitAttribute.None;
		int typeId = unit != null ? unit.TypeParam.type_id : 0;
		SlammerParameter param = new SlammerParameter(enemy.SlammerSize, enemy.AngularDrag, enemy.Hp, enemy.Attack, 0,
			attribute, typeId, enemy.HealCount, enemy.IsBoss);
		slammer.InitSlammer(param, ComboEffect(go), LayerNo.ENEMY_SLAMMER);
		slammer.IsEnemy = true;
		slammer.Scale = scale;
		return slammer;
	}

	private GameObject ComboEffect(GameObject slammer)
	{
		GameObject effect = (GameObject)Instantiate(Prefab_ComboEffect);
		effect.transform.SetParent(slammer.transform, false);
		return effect;
	}

	#endregion

	#region attributes and types

	/// <summary>
	/// attribute が弱い属性 (その属性からの攻撃は 1.5 倍)。The four attributes form a ring in which each one
	/// beats the one before it, as SlammerComponent's ratio does.
	/// </summary>
	public int GetWeakAttribute(int attribute)
	{
		if (!UnitAttribute.IsAttribute(attribute)) {
			return UnitAttribute.Undefined;
		}
		return (attribute + 1) % 4;
	}

	/// <summary>
	/// attribute が強い属性 (その属性からの攻撃は 0.7 倍)
	/// </summary>
	public int GetStrongAttribute(int attribute)
	{
		if (!UnitAttribute.IsAttribute(attribute)) {
			return UnitAttribute.Undefined;
		}
		return (attribute + 3) % 4;
	}

	public List<int> GetManTypes() { return new List<int>(manTypes); }
	public List<int> GetWomanTypes() { return new List<int>(womanTypes); }

	#endregion

	#region buff formulas

	/// <summary>
	/// 攻撃バフ − 攻撃デバフ (割合)
	/// </summary>
	public double GetAttackBuffValue(IList<SlammerStatus> buffs, IList<SlammerStatus> debuffs)
	{
		return SumValue(buffs, SlammerStatusTypes.Attack) - SumValue(debuffs, SlammerStatusTypes.Attack);
	}

	/// <summary>
	/// 回復バフ − 回復デバフ (割合)
	/// </summary>
	public double GetHealBuffValue(IList<SlammerStatus> buffs, IList<SlammerStatus> debuffs)
	{
		return SumValue(buffs, SlammerStatusTypes.Heal) - SumValue(debuffs, SlammerStatusTypes.Heal);
	}

	/// <summary>
	/// 属性攻撃バフ − デバフ (割合)。An entry of attribute -1 counts for every attribute; no attribute gives 0.
	/// </summary>
	public double GetAttackAttributeBuffValue(int attribute, IList<SlammerStatus> buffs, IList<SlammerStatus> debuffs)
	{
		if (attribute == UnitAttribute.None) {
			return 0;
		}
		return SumValue(buffs, SlammerStatusTypes.AttackAttribute, attribute) - SumValue(debuffs, SlammerStatusTypes.AttackAttribute, attribute);
	}

	/// <summary>
	/// 属性防御バフ − デバフ (割合)。Taken off the damage.
	/// </summary>
	public double GetDefenceAttributeBuffValue(int attribute, IList<SlammerStatus> buffs, IList<SlammerStatus> debuffs)
	{
		if (attribute == UnitAttribute.None) {
			return 0;
		}
		return SumValue(buffs, SlammerStatusTypes.DefenceAttribute, attribute) - SumValue(debuffs, SlammerStatusTypes.DefenceAttribute, attribute);
	}

	/// <summary>
	/// ダメージに掛ける倍率: 1 − ダメージ軽減の合計 (0 未満にはならない)
	/// </summary>
	public double GetDamageReduceValue(IList<SlammerStatus> buffs)
	{
		double reduce = SumValue(buffs, SlammerStatusTypes.DamageReduce);
		return reduce >= 1.0 ? 0.0 : 1.0 - reduce;
	}

	/// <summary>
	/// 攻撃力の固定加算の合計
	/// </summary>
	public int GetAttackFixedBuffValue(IList<SlammerStatus> buffs)
	{
		return SumCount(buffs, SlammerStatusTypes.AttackFixedValue);
	}

	/// <summary>
	/// 攻撃ゲージの追加ポイントの合計
	/// </summary>
	public int GetAttackGaugeUpValue(IList<SlammerStatus> buffs)
	{
		return SumCount(buffs, SlammerStatusTypes.AttackGaugeUp);
	}

	private static double SumValue(IList<SlammerStatus> list, SlammerStatusTypes type)
	{
		if (list == null) return 0;
		return list.Where(x => x.StatusType == type).Sum(x => (double)x.CorrectionValue);
	}

	private static double SumValue(IList<SlammerStatus> list, SlammerStatusTypes type, int attribute)
	{
		if (list == null) return 0;
		return list.Where(x => x.StatusType == type && (x.AttackAttribute == attribute || x.AttackAttribute == UnitAttribute.None))
			.Sum(x => (double)x.CorrectionValue);
	}

	private static int SumCount(IList<SlammerStatus> list, SlammerStatusTypes type)
	{
		if (list == null) return 0;
		return list.Where(x => x.StatusType == type).Sum(x => x.CorrectionCount);
	}

	#endregion
}
