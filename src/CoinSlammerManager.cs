using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// コインスラマー管理クラス
/// The board holds SlammerCount base coins (isBase): Setup drops them from the wave's rates, a shot's
/// flipped base coins are dropped again at once (ReverseBaseCoinSlammer) and CleanCoinSlammer tops the
/// board back up after sweeping the finished ones. Bonus coins (AddBonusSlammer, AddChainBonusSlammer)
/// come on top and are not replaced. A flipped coin reaches the gauge through ReverseCoinSlammer →
/// PlayerManager.EnqueueGaugePointAction.
/// Several subclasses redeclare removeHandler as a field-like override event; DecayCoinSlammer does so
/// without its own Reverse, so the base raises the other field and the handler added here is never
/// called. Finished coins are therefore also found by their IsClean flag (Update and CleanCoinSlammer).
/// </summary>
public class CoinSlammerManager : Singleton<CoinSlammerManager>
{
	#region SerializeField

	// コインスラマーのプレハブ（種類ごと）
	[SerializeField]
	private GameObject Prefab_AttributeCoinSlammer;
	[SerializeField]
	private GameObject Prefab_AttributeBigCoinSlammer;
	[SerializeField]
	private GameObject Prefab_HealCoinSlammer;
	[SerializeField]
	private GameObject Prefab_JammerCoinSlammer;
	[SerializeField]
	private GameObject Prefab_ExplosionCoinSlammer;
	[SerializeField]
	private GameObject Prefab_SprayCoinSlammer;
	[SerializeField]
	private GameObject Prefab_DopingCoinSlammer;
	[SerializeField]
	private GameObject Prefab_PoisonGasCoinSlammer;
	[SerializeField]
	private GameObject Prefab_DecayCoinSlammer;
	[SerializeField]
	private GameObject Prefab_BucketCoinSlammer;
	[SerializeField]
	private GameObject Prefab_TorchCoinSlammer;
	[SerializeField]
	private GameObject Prefab_LightCoinSlammer;
	[SerializeField]
	private GameObject Prefab_SlammerLight;

	// フィーバー用コインスラマーのプレハブ
	[SerializeField]
	private GameObject Prefab_AttributeFeverCoinSlammer;
	[SerializeField]
	private GameObject Prefab_AttributeBigFeverCoinSlammer;
	[SerializeField]
	private GameObject Prefab_HealFeverCoinSlammer;

	// 状態異常の演出
	[SerializeField]
	private GameObject Prefab_SlammerFlame;
	[SerializeField]
	private GameObject Prefab_SlammerFrozen;
	[SerializeField]
	private Material FlameMaterial;
	[SerializeField]
	private Material FrozenMaterial;
	[SerializeField]
	private Material LockOnMaterial;
	[SerializeField]
	private Material ParasiteMaterial;

	/// <summary>盤面に置く基本スラマー数</summary>
	[SerializeField]
	private int slammerCount = 16;
	/// <summary>直接攻撃で減るスピン数</summary>
	[SerializeField]
	private int directAttackCount = 1;
	/// <summary>範囲攻撃で減るスピン数</summary>
	[SerializeField]
	private int rangeAttackCount = 1;
	/// <summary>同じ属性をこの数以上反転させるとチェインボーナス</summary>
	[SerializeField]
	private int bonusChainCount = 3;
	/// <summary>チェイン数がこの数以上なら大ボーナス（4pt）</summary>
	[SerializeField]
	private int bigBonusChainCount = 5;
	/// <summary>チェイン数がこの数以上なら超ボーナス（5pt）</summary>
	[SerializeField]
	private int superBonusChainCount = 10;
	/// <summary>反転ボーナスに必要な反転数</summary>
	[SerializeField]
	private int reverseBonusCount = 3;
	/// <summary>フィーバーでタップできる時間（秒）</summary>
	[SerializeField]
	private float feverTime = 10.0f;
	/// <summary>フィーバー中の盤面のスラマー数</summary>
	[SerializeField]
	private int feverSlammerCount = 20;
	/// <summary>フィーバーのタップが届く半径</summary>
	[SerializeField]
	private float feverTapRadius = 1.0f;
	/// <summary>スラマーの半径（盤面の余白と配置間隔）</summary>
	[SerializeField]
	private float slammerRadius = 0.75f;
	/// <summary>上から落とす高さ</summary>
	[SerializeField]
	private float appearHeight = 20.0f;
	/// <summary>その場で入れ替える高さ</summary>
	[SerializeField]
	private float quickAppearHeight = 5.0f;
	/// <summary>変化演出の時間</summary>
	[SerializeField]
	private float changeEffectTime = 0.5f;
	/// <summary>この高さより下に落ちたスラマーは盤外として片付ける</summary>
	[SerializeField]
	private float fallLimitY = -10.0f;

	#endregion

	#region Member

	/// <summary>StageRect がまだ無いときの盤面（x, z）</summary>
	private static readonly Rect DefaultStageArea = new Rect(-8.0f, -6.0f, 16.0f, 12.0f);

	private readonly List<BaseCoinSlammer> coinSlammers = new List<BaseCoinSlammer>();
	private readonly List<BaseFeverCoinSlammer> feverCoinSlammers = new List<BaseFeverCoinSlammer>();
	/// <summary>入れ替え中（もう盤面にはいない）のスラマー</summary>
	private readonly HashSet<BaseCoinSlammer> changingSlammers = new HashSet<BaseCoinSlammer>();
	/// <summary>落下中（着地待ち）のスラマー</summary>
	private readonly HashSet<MonoBehaviour> appearingSlammers = new HashSet<MonoBehaviour>();
	private List<CoinSlammerDropRate> dropRateList = new List<CoinSlammerDropRate>();
	private readonly List<CoinSlammerDropRateBuff> dropRateBuffList = new List<CoinSlammerDropRateBuff>();
	/// <summary>実行中の変化・吸収などの処理数</summary>
	private int processCount = 0;
	private bool isFever = false;
	private bool isDark = false;
	/// <summary>状態異常無効の残りターン</summary>
	private int statusInvalidTurn = 0;
	private IBattleManager battleManager;

	#endregion

	#region Accessor

	public int DirectAttackCount { get { return directAttackCount; } }
	public int RangeAttackCount { get { return rangeAttackCount; } }
	public int BonusChainCount { get { return bonusChainCount; } }
	public int BigBonusChainCount { get { return bigBonusChainCount; } }
	public int SuperBonusChainCount { get { return superBonusChainCount; } }
	public int ReverseBonusCount { get { return reverseBonusCount; } }

	/// <summary>
	/// 処理中か: a conversion, absorption or drop is running, a coin is still landing, a coin is moving,
	/// spinning or waiting for its orbs, or the fever runs.
	/// </summary>
	public bool IsProcessing
	{
		get
		{
			if (processCount > 0 || isFever)
			{
				return true;
			}
			return IsSlammerProcessing();
		}
	}

	/// <summary>このシーンの IBattleManager（BattleManager / TutorialManager）</summary>
	private IBattleManager BattleManagerInstance
	{
		get
		{
			if (battleManager == null)
			{
				battleManager = FindObjectOfType<IBattleManager>();
			}
			return battleManager;
		}
	}

	#endregion

	#region Setup

	/// <summary>
	/// 初期化: removes every coin of an earlier battle and resets the rates, buffs and states.
	/// </summary>
	public IEnumerator Initialize()
	{
		StopAllCoroutines();
		foreach (BaseCoinSlammer coin in coinSlammers.ToArray())
		{
			if (coin != null)
			{
				coin.Disappear();
			}
		}
		foreach (BaseFeverCoinSlammer coin in feverCoinSlammers.ToArray())
		{
			if (coin != null)
			{
				coin.Disappear();
			}
		}
		coinSlammers.Clear();
		feverCoinSlammers.Clear();
		changingSlammers.Clear();
		appearingSlammers.Clear();
		dropRateList = new List<CoinSlammerDropRate>();
		dropRateBuffList.Clear();
		processCount = 0;
		isFever = false;
		isDark = false;
		statusInvalidTurn = 0;
		battleManager = null;
		yield break;
	}

	/// <summary>
	/// 最初のステージの排出率で盤面にスラマーを落とし、着地するまで待つ。
	/// </summary>
	public IEnumerator Setup(List<CoinSlammerDropRate> dropRates)
	{
		yield return StartCoroutine(SetupRoutine(dropRates, false));
	}

	/// <summary>
	/// チュートリアル用: the same board, but the coins take the rates' types in turn and lie on a fixed
	/// grid, so the scripted shots always meet the same coins.
	/// </summary>
	public IEnumerator TutorialSetup(List<CoinSlammerDropRate> dropRates)
	{
		yield return StartCoroutine(SetupRoutine(dropRates, true));
	}

	private IEnumerator SetupRoutine(List<CoinSlammerDropRate> dropRates, bool isTutorial)
	{
		SetDropRate(dropRates);
		List<Vector3> grid = isTutorial ? GetGridPositions(slammerCount) : null;
		for (int i = 0; i < slammerCount; i++)
		{
			CoinSlammerTypes type;
			Vector3 position;
			if (isTutorial)
			{
				type = dropRateList.Count > 0 ? dropRateList[i % dropRateList.Count].CoinType : NormalTypeOf(i % 4);
				position = grid[i];
				position.y = appearHeight;
			}
			else
			{
				type = DrawCoinSlammerType();
				position = GetRandomStagePosition(appearHeight);
			}
			BaseCoinSlammer coin = CreateCoinSlammer(type, true, position, 0);
			if (coin != null)
			{
				StartCoroutine(AppearSlammer(coin, appearHeight, false));
			}
		}
		yield return StartCoroutine(WaitAppear(3.0f));
	}

	/// <summary>
	/// 排出率を設定する: each type takes its interval of the roll line in list order (see
	/// CoinSlammerDropRate.SetDropRate). Buffs are kept.
	/// </summary>
	public void SetDropRate(List<CoinSlammerDropRate> dropRates)
	{
		dropRateList = dropRates != null ? new List<CoinSlammerDropRate>(dropRates.Where(x => x != null)) : new List<CoinSlammerDropRate>();
		float start = 0.0f;
		foreach (CoinSlammerDropRate rate in dropRateList)
		{
			start = rate.SetDropRate(start);
		}
	}

	/// <summary>
	/// 排出率バフを追加する: each effective buff replaces a buff of the same coin type. False (nothing
	/// changed) when no buff of the list is effective.
	/// </summary>
	public bool AddBuff(List<CoinSlammerDropRateBuff> buffs)
	{
		if (buffs == null)
		{
			return false;
		}
		bool isAdded = false;
		foreach (CoinSlammerDropRateBuff buff in buffs)
		{
			if (buff == null || !buff.Effective)
			{
				continue;
			}
			dropRateBuffList.RemoveAll(x => x.CoinType == buff.CoinType);
			dropRateBuffList.Add(buff);
			isAdded = true;
		}
		return isAdded;
	}

	/// <summary>
	/// 排出率バフを全て解除する
	/// </summary>
	public void ResetDropRateBuff()
	{
		dropRateBuffList.Clear();
	}

	/// <summary>
	/// ターン経過: coins count down their parasite, buffs and the status guard lose a turn.
	/// </summary>
	public void TurnElapsed()
	{
		foreach (BaseCoinSlammer coin in LiveSlammers())
		{
			coin.TurnElapsed();
		}
		for (int i = dropRateBuffList.Count - 1; i >= 0; i--)
		{
			if (!dropRateBuffList[i].TurnElapsed())
			{
				dropRateBuffList.RemoveAt(i);
			}
		}
		if (statusInvalidTurn > 0)
		{
			statusInvalidTurn--;
		}
	}

	#endregion

	#region Drop

	/// <summary>
	/// 次に落とすスラマーの種類: an effective buff that wins its own roll comes first (in the order
	/// added); otherwise one roll on the rates' line.
	/// </summary>
	private CoinSlammerTypes DrawCoinSlammerType()
	{
		foreach (CoinSlammerDropRateBuff buff in dropRateBuffList)
		{
			if (buff.Effective && buff.IsDrop())
			{
				return buff.CoinType;
			}
		}
		if (dropRateList.Count == 0)
		{
			return NormalTypeOf(UnitAttribute.GetRandomAttribute());
		}
		float total = dropRateList.Max(x => x.EndRate);
		float roll = UnityEngine.Random.value * total;
		foreach (CoinSlammerDropRate rate in dropRateList)
		{
			if (rate.IsDrop(roll))
			{
				return rate.CoinType;
			}
		}
		// 全て封止されている場合
		return dropRateList[dropRateList.Count - 1].CoinType;
	}

	/// <summary>
	/// 反転した基本スラマーの数だけ新しいスラマーを落とす
	/// </summary>
	public void ReverseBaseCoinSlammer(int count)
	{
		if (count <= 0 || isFever)
		{
			return;
		}
		StartCoroutine(DropBaseSlammers(count));
	}

	private IEnumerator DropBaseSlammers(int count)
	{
		for (int i = 0; i < count; i++)
		{
			BaseCoinSlammer coin = CreateCoinSlammer(DrawCoinSlammerType(), true, GetRandomStagePosition(appearHeight), 0);
			if (coin != null)
			{
				StartCoroutine(AppearSlammer(coin, appearHeight, false));
			}
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// かす消す: removes the finished coins (flipped, changed, absorbed) and drops new base coins until the
	/// board holds SlammerCount of them again.
	/// </summary>
	public void CleanCoinSlammer()
	{
		SweepSlammers(true);
		if (isFever)
		{
			return;
		}
		int baseCount = LiveSlammers().Count(x => x.IsBase);
		if (baseCount < slammerCount)
		{
			StartCoroutine(DropBaseSlammers(slammerCount - baseCount));
		}
	}

	/// <summary>
	/// ボーナススラマーを盤面のランダムな位置に追加する（基本スラマーではないので補充されない）
	/// </summary>
	public IEnumerator AddBonusSlammer(CoinSlammerTypes type, int count)
	{
		yield return StartCoroutine(AddSlammerRoutine(type, false, count, null, 0));
	}

	/// <summary>
	/// ボーナススラマーを指定位置に追加する: x and z from the board's centre, y the drop height.
	/// </summary>
	public IEnumerator AddBonusSlammer(CoinSlammerTypes type, Vector3 position)
	{
		yield return StartCoroutine(AddSlammerRoutine(type, false, 1, position, 0));
	}

	/// <summary>
	/// 指定位置にスラマーを補給する（基本スラマーとして盤面に加わる）
	/// </summary>
	public IEnumerator SupplySlammer(CoinSlammerTypes type, Vector3 position)
	{
		yield return StartCoroutine(AddSlammerRoutine(type, true, 1, position, 0));
	}

	/// <summary>
	/// チェインボーナス: one big coin of the attribute whose chain sets its points (see
	/// AttributeBigCoinSlammer.InitSlammer). An attribute outside 0..3 adds nothing.
	/// </summary>
	public IEnumerator AddChainBonusSlammer(int attribute, int count)
	{
		if (!UnitAttribute.IsAttribute(attribute))
		{
			yield break;
		}
		yield return StartCoroutine(AddSlammerRoutine(BigTypeOf(attribute), false, 1, null, count));
	}

	public IEnumerator AddChainBonusSlammer(int attribute, int count, Vector3 position)
	{
		if (!UnitAttribute.IsAttribute(attribute))
		{
			yield break;
		}
		yield return StartCoroutine(AddSlammerRoutine(BigTypeOf(attribute), false, 1, position, count));
	}

	private IEnumerator AddSlammerRoutine(CoinSlammerTypes type, bool isBase, int count, Vector3? position, int chain)
	{
		for (int i = 0; i < count; i++)
		{
			float height = appearHeight;
			Vector3 spawnPosition;
			if (position.HasValue)
			{
				height = position.Value.y > 0.0f ? position.Value.y : appearHeight;
				spawnPosition = ToStagePosition(position.Value);
				spawnPosition.y = height;
			}
			else
			{
				spawnPosition = GetRandomStagePosition(height);
			}
			BaseCoinSlammer coin = CreateCoinSlammer(type, isBase, spawnPosition, chain);
			if (coin != null)
			{
				StartCoroutine(AppearSlammer(coin, height, false));
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	#endregion

	#region Reverse

	/// <summary>
	/// 反転したスラマーのポイントをプレイヤーに渡す。Returns how long the orbs fly.
	/// </summary>
	public float ReverseCoinSlammer(BaseCoinSlammer slammer)
	{
		if (slammer == null)
		{
			return 0.0f;
		}
		PlayerManager playerManager = Singleton<PlayerManager>.Instance;
		if (playerManager == null)
		{
			return 0.0f;
		}
		return playerManager.EnqueueGaugePointAction(slammer);
	}

	/// <summary>
	/// フィーバー中に反転したスラマー: attribute coins give their points to every player of the attribute;
	/// a heal coin heals the party with the best healer's power.
	/// </summary>
	public float ReverseFeverCoinSlammer(BaseFeverCoinSlammer slammer)
	{
		if (slammer == null)
		{
			return 0.0f;
		}
		PlayerManager playerManager = Singleton<PlayerManager>.Instance;
		if (playerManager == null)
		{
			return 0.0f;
		}
		if (slammer.CoinSlammerType == CoinSlammerTypes.Heal)
		{
			SlammerPlayer healer = playerManager.GetHighestHealPlayer();
			if (healer != null)
			{
				playerManager.StartCoroutine(playerManager.ReverseSlammer(healer.PlayerNo, new List<CoinSlammerTypes>() { CoinSlammerTypes.Heal }));
			}
			return 0.0f;
		}
		return playerManager.EnqueueFeverGaugePointAction(slammer);
	}

	/// <summary>
	/// removeHandler: a coin that finished its Reverse leaves the board.
	/// </summary>
	private void OnRemoveSlammer(BaseCoinSlammer slammer)
	{
		RemoveSlammer(slammer);
	}

	#endregion

	#region Change

	/// <summary>
	/// スラマー変化: every (or count, picked at random) resting coin of one type becomes another type.
	/// </summary>
	public IEnumerator ChangeSlammer(CoinSlammerTypes from, CoinSlammerTypes to, int? count = null)
	{
		if (from == to)
		{
			yield break;
		}
		List<BaseCoinSlammer> targets = PickRandom(GetChangeableSlammers(x => x.CoinSlammerType == from), count);
		yield return StartCoroutine(ChangeSlammers(targets, x => to, 0, true, true, null));
	}

	/// <summary>
	/// 大スラマーへ変化: count coins of one type become big coins with the chain (null: the plain big
	/// coin), e.g. three Jammer into big Suzaku.
	/// </summary>
	public IEnumerator ChangeBigSlammer(CoinSlammerTypes from, CoinSlammerTypes to, int? chain, int count)
	{
		List<BaseCoinSlammer> targets = PickRandom(GetChangeableSlammers(x => x.CoinSlammerType == from), count);
		yield return StartCoroutine(ChangeSlammers(targets, x => to, chain ?? 0, true, true, null));
	}

	/// <summary>
	/// 通常スラマーを大スラマーへ: count normal attribute coins, picked at random, become the big coin of
	/// their own attribute with the chain.
	/// </summary>
	public IEnumerator NormalSlammerChangeBigSlammer(int count, int chain)
	{
		List<BaseCoinSlammer> targets = PickRandom(GetChangeableSlammers(x => IsNormalAttributeType(x.CoinSlammerType)), count);
		yield return StartCoroutine(ChangeSlammers(targets, x => BigTypeOf(AttributeOf(x.CoinSlammerType)), chain, true, true, null));
	}

	/// <summary>
	/// 全てのスラマーを変化させる
	/// </summary>
	public IEnumerator AllChangeSlammer(CoinSlammerTypes to)
	{
		List<BaseCoinSlammer> targets = GetChangeableSlammers(x => x.CoinSlammerType != to);
		yield return StartCoroutine(ChangeSlammers(targets, x => to, 0, true, true, null));
	}

	/// <summary>
	/// 状態異常のスラマーを全て変化させる（状態異常は引き継がない）
	/// </summary>
	public IEnumerator AllChangeStatusAbnormalSlammer(CoinSlammerTypes to)
	{
		List<BaseCoinSlammer> targets = GetChangeableSlammers(x => x.IsStatusAbnormal);
		yield return StartCoroutine(ChangeSlammers(targets, x => to, 0, false, true, null));
	}

	/// <summary>
	/// ランダム変化: for each entry, count coins at random (null: all) not already of its type nor in its
	/// ignore list become its type; a coin changed by one entry is not taken by the next.
	/// </summary>
	public IEnumerator RandomChangeSlammer(List<ChangeCoinSlammerInfo> changeList)
	{
		yield return StartCoroutine(RandomChangeRoutine(changeList));
	}

	private IEnumerator RandomChangeRoutine(List<ChangeCoinSlammerInfo> changeList)
	{
		if (changeList == null)
		{
			yield break;
		}
		processCount++;
		List<BaseCoinSlammer> created = new List<BaseCoinSlammer>();
		foreach (ChangeCoinSlammerInfo info in changeList)
		{
			if (info == null)
			{
				continue;
			}
			CoinSlammerTypes to = info.CoinType;
			List<BaseCoinSlammer> targets = PickRandom(GetChangeableSlammers(x =>
				x.CoinSlammerType != to && !info.IgnoreCoinTypes.Contains(x.CoinSlammerType) && !created.Contains(x)), info.Count);
			yield return StartCoroutine(ChangeSlammers(targets, x => to, 0, true, true, created));
		}
		processCount = Mathf.Max(0, processCount - 1);
	}

	/// <summary>
	/// 一枚のスラマーを状態を引き継いで変化させる（腐敗の入れ替え）。The coin may already be inactive.
	/// </summary>
	public IEnumerator ChangeSlammerTransferStatus(BaseCoinSlammer slammer, CoinSlammerTypes to)
	{
		if (slammer == null || slammer.IsClean || changingSlammers.Contains(slammer) || !coinSlammers.Contains(slammer))
		{
			yield break;
		}
		yield return StartCoroutine(ChangeSlammers(new List<BaseCoinSlammer>() { slammer }, x => to, 0, true, false, null));
	}

	/// <summary>
	/// 腐敗予約のスラマーを腐敗スラマーに入れ替える（毒ガスの拡散後、着地後）
	/// </summary>
	public IEnumerator ChangeDecaySlammer()
	{
		foreach (BaseCoinSlammer coin in LiveSlammers().ToList())
		{
			if (coin.IsActive && coin.IsDecayReservation && !coin.IsMoving && !coin.IsProcessing && !changingSlammers.Contains(coin))
			{
				coin.StartCoroutine(coin.ChangeDecaySlammer());
			}
		}
		yield break;
	}

	/// <summary>
	/// ペイント: the normal attribute coins of another colour inside the circle take the spray's colour.
	/// </summary>
	public IEnumerator SprayChangeSlammer(Vector3 center, float radius, int layerMask, CoinSlammerTypes to)
	{
		List<BaseCoinSlammer> targets = FindSlammersInRange(center, radius, layerMask)
			.Where(x => IsChangeable(x) && IsNormalAttributeType(x.CoinSlammerType) && x.CoinSlammerType != to).ToList();
		yield return StartCoroutine(ChangeSlammers(targets, x => to, 0, true, true, null));
	}

	/// <summary>
	/// 入れ替え本体: each old coin plays its change (hidden, dead and clean at once), then a new coin of
	/// the target type drops in place with the old one's base flag (and flame when transferred).
	/// </summary>
	private IEnumerator ChangeSlammers(List<BaseCoinSlammer> targets, Func<BaseCoinSlammer, CoinSlammerTypes> toType, int chain, bool transfer, bool effect, List<BaseCoinSlammer> created)
	{
		if (targets == null || targets.Count == 0)
		{
			yield break;
		}
		processCount++;
		List<BaseCoinSlammer> olds = new List<BaseCoinSlammer>();
		List<CoinSlammerTypes> types = new List<CoinSlammerTypes>();
		List<Vector3> positions = new List<Vector3>();
		List<bool> bases = new List<bool>();
		List<TransferSlammerStatus> statuses = new List<TransferSlammerStatus>();
		foreach (BaseCoinSlammer old in targets)
		{
			if (old == null || changingSlammers.Contains(old))
			{
				continue;
			}
			changingSlammers.Add(old);
			olds.Add(old);
			types.Add(toType(old));
			positions.Add(old.transform.position);
			bases.Add(old.IsBase);
			statuses.Add(transfer ? old.GetTransferStatus() : null);
			if (effect)
			{
				old.StartChangeSlammerEffect();
			}
			else
			{
				old.StartChangeSlammer();
			}
		}
		if (effect)
		{
			yield return new WaitForSeconds(changeEffectTime);
		}
		for (int i = 0; i < olds.Count; i++)
		{
			Vector3 position = ClampToStage(positions[i]);
			position.y = quickAppearHeight;
			BaseCoinSlammer coin = CreateCoinSlammer(types[i], bases[i], position, chain);
			if (coin != null)
			{
				StartCoroutine(AppearSlammer(coin, quickAppearHeight, true));
				coin.TransferStatus(statuses[i]);
				if (created != null)
				{
					created.Add(coin);
				}
			}
			BaseCoinSlammer old = olds[i];
			if (old != null)
			{
				old.FinishChangeSlammer();
				RemoveSlammer(old);
			}
		}
		yield return null;
		processCount = Mathf.Max(0, processCount - 1);
	}

	#endregion

	#region Absorption / DrawUp / Status

	/// <summary>
	/// スラマー吸収: every coin on the board is absorbed and the base coins drop again.
	/// </summary>
	public void AbsorptionAllCoinSlammer()
	{
		StartCoroutine(AbsorptionRoutine());
	}

	private IEnumerator AbsorptionRoutine()
	{
		List<BaseCoinSlammer> targets = GetChangeableSlammers(x => true);
		if (targets.Count == 0)
		{
			yield break;
		}
		processCount++;
		foreach (BaseCoinSlammer coin in targets)
		{
			changingSlammers.Add(coin);
			coin.StartAbsorptionSlammerEffect();
		}
		yield return new WaitForSeconds(changeEffectTime);
		foreach (BaseCoinSlammer coin in targets)
		{
			if (coin != null)
			{
				coin.FinishAbsorptionSlammer();
				RemoveSlammer(coin);
			}
		}
		processCount = Mathf.Max(0, processCount - 1);
		int baseCount = LiveSlammers().Count(x => x.IsBase);
		if (baseCount < slammerCount)
		{
			yield return StartCoroutine(DropBaseSlammers(slammerCount - baseCount));
		}
	}

	/// <summary>
	/// スラマーを盤面の中央に引き寄せる
	/// </summary>
	public void DrawUpSlammer()
	{
		DrawUpSlammer(null, StagePositionTypes.Center);
	}

	public void DrawUpSlammer(List<CoinSlammerTypes> types)
	{
		DrawUpSlammer(types, StagePositionTypes.Center);
	}

	/// <summary>
	/// 指定の種類のスラマーを盤面の位置（中央・四隅）に引き寄せる。Top is the far side (larger z).
	/// </summary>
	public void DrawUpSlammer(List<CoinSlammerTypes> types, StagePositionTypes positionType)
	{
		Vector3 target = GetStagePosition(positionType);
		foreach (BaseCoinSlammer coin in LiveSlammers().ToList())
		{
			if (types == null || types.Contains(coin.CoinSlammerType))
			{
				coin.DrawUpSlammer(target);
			}
		}
	}

	/// <summary>
	/// 全スラマーの状態異常（炎・氷結・寄生・ロックオン）を解除する
	/// </summary>
	public void RepairStatusAllSlammer()
	{
		foreach (BaseCoinSlammer coin in LiveSlammers().ToList())
		{
			coin.RepairFlame();
			coin.RepairFrozen();
			coin.RepairParasite();
			coin.RepairLockOn();
		}
	}

	/// <summary>
	/// 状態異常無効: clears every status now and, for the turns given, any status a coin takes.
	/// </summary>
	public void SlammerStatusInvalid(int turn)
	{
		statusInvalidTurn = Mathf.Max(statusInvalidTurn, turn);
		RepairStatusAllSlammer();
	}

	/// <summary>
	/// バケツ: puts out the flames of the coins inside the circle.
	/// </summary>
	public void BucketRepairFlameSlammer(Vector3 center, float radius, int layerMask)
	{
		foreach (BaseCoinSlammer coin in FindSlammersInRange(center, radius, layerMask))
		{
			if (coin.IsFlame)
			{
				coin.RepairFlame();
				Singleton<NLParticleManager>.Instance.GenerateRepairEffect(coin.transform.position);
			}
		}
	}

	/// <summary>
	/// たいまつ: thaws the frozen coins inside the circle.
	/// </summary>
	public void TorchRepairFrozenSlammer(Vector3 center, float radius, int layerMask)
	{
		foreach (BaseCoinSlammer coin in FindSlammersInRange(center, radius, layerMask))
		{
			if (coin.IsFrozen)
			{
				coin.RepairFrozen();
				Singleton<NLParticleManager>.Instance.GenerateRepairEffect(coin.transform.position);
			}
		}
	}

	public void AddFlameMaterial(MeshRenderer meshRenderer) { AddMaterial(meshRenderer, FlameMaterial); }
	public void RemoveFlameMaterial(MeshRenderer meshRenderer) { RemoveMaterial(meshRenderer, FlameMaterial); }
	public void AddFrozenMaterial(MeshRenderer meshRenderer) { AddMaterial(meshRenderer, FrozenMaterial); }
	public void RemoveFrozenMaterial(MeshRenderer meshRenderer) { RemoveMaterial(meshRenderer, FrozenMaterial); }
	public void AddLockOnMaterial(MeshRenderer meshRenderer) { AddMaterial(meshRenderer, LockOnMaterial); }
	public void RemoveLockOnMaterial(MeshRenderer meshRenderer) { RemoveMaterial(meshRenderer, LockOnMaterial); }
	public void AddParasiteMaterial(MeshRenderer meshRenderer) { AddMaterial(meshRenderer, ParasiteMaterial); }
	public void RemoveParasiteMaterial(MeshRenderer meshRenderer) { RemoveMaterial(meshRenderer, ParasiteMaterial); }

	/// <summary>状態異常のマテリアルを重ねる（同じものは一度だけ）</summary>
	private void AddMaterial(MeshRenderer meshRenderer, Material material)
	{
		if (meshRenderer == null || material == null)
		{
			return;
		}
		List<Material> materials = new List<Material>(meshRenderer.sharedMaterials);
		if (materials.Contains(material))
		{
			return;
		}
		materials.Add(material);
		meshRenderer.sharedMaterials = materials.ToArray();
	}

	private void RemoveMaterial(MeshRenderer meshRenderer, Material material)
	{
		if (meshRenderer == null || material == null)
		{
			return;
		}
		List<Material> materials = new List<Material>(meshRenderer.sharedMaterials);
		if (materials.RemoveAll(x => x == material) > 0)
		{
			meshRenderer.sharedMaterials = materials.ToArray();
		}
	}

	/// <summary>炎の演出（スラマーが位置を追う）</summary>
	public GameObject GenerateSlammerFlame(Vector3 position)
	{
		return GenerateEffect(Prefab_SlammerFlame, position);
	}

	/// <summary>氷結の演出</summary>
	public GameObject GenerateSlammerFrozen(Vector3 position)
	{
		return GenerateEffect(Prefab_SlammerFrozen, position);
	}

	private GameObject GenerateEffect(GameObject prefab, Vector3 position)
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject effect = Instantiate(prefab, position, Quaternion.identity);
		effect.transform.SetParent(transform, true);
		return effect;
	}

	/// <summary>暗闇ステージ: the coins hide their status effects while resting.</summary>
	public void StartDarkStage()
	{
		isDark = true;
		foreach (BaseCoinSlammer coin in LiveSlammers().ToList())
		{
			coin.StartDarkStage();
		}
	}

	public void EndDarkStage()
	{
		isDark = false;
		foreach (BaseCoinSlammer coin in LiveSlammers().ToList())
		{
			coin.EndDarkStage();
		}
	}

	#endregion

	#region Count

	/// <summary>盤面にある指定の種類のスラマー数</summary>
	public int GetCountOfCoinType(CoinSlammerTypes type)
	{
		return LiveSlammers().Count(x => x.CoinSlammerType == type);
	}

	/// <summary>盤面にあるギミックスラマー（ペイント・ドーピング・毒ガス・腐敗・バケツ・たいまつ・ライト）の数</summary>
	public int GetGimmickCoinSlammerCount()
	{
		return LiveSlammers().Count(x => IsGimmickType(x.CoinSlammerType));
	}

	/// <summary>盤面にあるギミックスラマーの種類（重複なし）</summary>
	public List<CoinSlammerTypes> GetGimmickCoinSlammerList()
	{
		return LiveSlammers().Select(x => x.CoinSlammerType).Where(IsGimmickType).Distinct().ToList();
	}

	/// <summary>属性の通常・大スラマーの種類（属性外は空）</summary>
	public List<CoinSlammerTypes> GetSlammerTypesByAttribute(int attribute)
	{
		List<CoinSlammerTypes> types = new List<CoinSlammerTypes>();
		if (UnitAttribute.IsAttribute(attribute))
		{
			types.Add(NormalTypeOf(attribute));
			types.Add(BigTypeOf(attribute));
		}
		return types;
	}

	#endregion

	#region Fever

	/// <summary>
	/// フィーバー: once the board rests the coins step aside and fever coins rain down; for FeverTime
	/// seconds taps flip them (FeverTapAttack) and the board is kept full; then the last coins finish,
	/// the board comes back and the battle manager ends the fever (its FinishFever ends the attack).
	/// </summary>
	public IEnumerator StartFever()
	{
		yield return StartCoroutine(FeverRoutine());
	}

	private IEnumerator FeverRoutine()
	{
		if (isFever)
		{
			yield break;
		}
		float wait = 0.0f;
		while ((processCount > 0 || IsSlammerProcessing()) && wait < 5.0f)
		{
			wait += Time.deltaTime;
			yield return null;
		}
		isFever = true;
		IBattleManager manager = BattleManagerInstance;

		// 通常スラマーは一時退避
		List<BaseCoinSlammer> pausedSlammers = LiveSlammers().ToList();
		foreach (BaseCoinSlammer coin in pausedSlammers)
		{
			coin.Pause();
		}

		for (int i = 0; i < feverSlammerCount; i++)
		{
			SpawnFeverSlammer();
		}
		yield return StartCoroutine(WaitAppear(2.0f));

		if (manager != null)
		{
			manager.StartFeverTime();
		}
		float time = 0.0f;
		while (time < feverTime)
		{
			SweepFeverSlammers();
			if (feverCoinSlammers.Count < feverSlammerCount)
			{
				SpawnFeverSlammer();
			}
			time += Time.deltaTime;
			yield return null;
		}
		if (manager != null)
		{
			manager.FinishFeverTime();
		}

		// 残りのフィーバースラマーの反転待ち
		wait = 0.0f;
		while (feverCoinSlammers.Any(x => x != null && (x.IsProcessing || (x.IsActive && x.IsMoving))) && wait < 5.0f)
		{
			wait += Time.deltaTime;
			yield return null;
		}
		foreach (BaseFeverCoinSlammer coin in feverCoinSlammers.ToArray())
		{
			if (coin != null)
			{
				coin.Disappear();
			}
		}
		feverCoinSlammers.Clear();

		foreach (BaseCoinSlammer coin in pausedSlammers)
		{
			if (coin != null && !coin.IsDead && !coin.IsClean)
			{
				coin.Resume();
			}
		}
		isFever = false;
		if (manager != null)
		{
			manager.FinishFever();
		}
	}

	/// <summary>
	/// フィーバー中のタップ: every fever coin within reach of the tap on the board is flipped.
	/// </summary>
	public void FeverTapAttack(Vector3 position)
	{
		if (!isFever)
		{
			return;
		}
		foreach (BaseFeverCoinSlammer coin in feverCoinSlammers.ToArray())
		{
			if (coin == null || !coin.IsActive || coin.IsDead || coin.IsMoving)
			{
				continue;
			}
			Vector3 offset = coin.transform.position - position;
			offset.y = 0.0f;
			float reach = feverTapRadius + coin.transform.localScale.x * 0.5f;
			if (offset.sqrMagnitude <= reach * reach)
			{
				coin.FeverTapAttack(position);
			}
		}
	}

	private void SpawnFeverSlammer()
	{
		BaseFeverCoinSlammer coin = CreateFeverCoinSlammer(DrawCoinSlammerType(), GetRandomStagePosition(appearHeight));
		if (coin != null)
		{
			StartCoroutine(AppearFeverSlammer(coin));
		}
	}

	private void SweepFeverSlammers()
	{
		for (int i = feverCoinSlammers.Count - 1; i >= 0; i--)
		{
			BaseFeverCoinSlammer coin = feverCoinSlammers[i];
			if (coin == null)
			{
				feverCoinSlammers.RemoveAt(i);
			}
			else if (coin.IsClean && !coin.IsProcessing)
			{
				feverCoinSlammers.RemoveAt(i);
				coin.Disappear();
			}
			else if (coin.transform.position.y < fallLimitY)
			{
				feverCoinSlammers.RemoveAt(i);
				coin.Disappear();
			}
		}
	}

	#endregion

	#region Create

	/// <summary>
	/// スラマー生成: a copy of the type's prefab at the position (tag SlammerEnemy, layer EnemySlammer)
	/// whose coin component is set up for the type (hidden, physics off until it appears).
	/// </summary>
	private BaseCoinSlammer CreateCoinSlammer(CoinSlammerTypes type, bool isBase, Vector3 position, int chain)
	{
		int attribute = AttributeOf(type);
		BaseCoinSlammer coin = null;
		switch (type)
		{
			case CoinSlammerTypes.AttributeNormalGenbu:
			case CoinSlammerTypes.AttributeNormalByakko:
			case CoinSlammerTypes.AttributeNormalSeiryu:
			case CoinSlammerTypes.AttributeNormalSuzaku:
				AttributeCoinSlammer attributeCoin = NewSlammer<AttributeCoinSlammer>(Prefab_AttributeCoinSlammer, position);
				attributeCoin.InitSlammer(type, isBase, attribute);
				coin = attributeCoin;
				break;
			case CoinSlammerTypes.AttributeBigGenbu:
			case CoinSlammerTypes.AttributeBigByakko:
			case CoinSlammerTypes.AttributeBigSeiryu:
			case CoinSlammerTypes.AttributeBigSuzaku:
				AttributeBigCoinSlammer bigCoin = NewSlammer<AttributeBigCoinSlammer>(Prefab_AttributeBigCoinSlammer, position);
				bigCoin.InitSlammer(type, isBase, attribute, chain);
				coin = bigCoin;
				break;
			case CoinSlammerTypes.Heal:
				HealCoinSlammer healCoin = NewSlammer<HealCoinSlammer>(Prefab_HealCoinSlammer, position);
				healCoin.InitSlammer(isBase);
				coin = healCoin;
				break;
			case CoinSlammerTypes.Jammer:
				JammerCoinSlammer jammerCoin = NewSlammer<JammerCoinSlammer>(Prefab_JammerCoinSlammer, position);
				jammerCoin.InitSlammer(isBase);
				coin = jammerCoin;
				break;
			case CoinSlammerTypes.Explosion:
				ExplosionCoinSlammer explosionCoin = NewSlammer<ExplosionCoinSlammer>(Prefab_ExplosionCoinSlammer, position);
				explosionCoin.InitSlammer(isBase);
				coin = explosionCoin;
				break;
			case CoinSlammerTypes.SprayGenbu:
			case CoinSlammerTypes.SprayByakko:
			case CoinSlammerTypes.SpraySeiryu:
			case CoinSlammerTypes.SpraySuzaku:
				SprayCoinSlammer sprayCoin = NewSlammer<SprayCoinSlammer>(Prefab_SprayCoinSlammer, position);
				sprayCoin.InitSlammer(type, isBase);
				coin = sprayCoin;
				break;
			case CoinSlammerTypes.DopingHp:
				DopingCoinSlammer dopingCoin = NewSlammer<DopingCoinSlammer>(Prefab_DopingCoinSlammer, position);
				dopingCoin.InitSlammer(isBase);
				coin = dopingCoin;
				break;
			case CoinSlammerTypes.PoisonGas:
				PoisonGasCoinSlammer poisonCoin = NewSlammer<PoisonGasCoinSlammer>(Prefab_PoisonGasCoinSlammer, position);
				poisonCoin.InitSlammer(isBase);
				coin = poisonCoin;
				break;
			case CoinSlammerTypes.Decay:
				DecayCoinSlammer decayCoin = NewSlammer<DecayCoinSlammer>(Prefab_DecayCoinSlammer, position);
				decayCoin.InitSlammer(isBase);
				coin = decayCoin;
				break;
			case CoinSlammerTypes.Bucket:
				BucketCoinSlammer bucketCoin = NewSlammer<BucketCoinSlammer>(Prefab_BucketCoinSlammer, position);
				bucketCoin.InitSlammer(isBase);
				coin = bucketCoin;
				break;
			case CoinSlammerTypes.Torch:
				TorchCoinSlammer torchCoin = NewSlammer<TorchCoinSlammer>(Prefab_TorchCoinSlammer, position);
				torchCoin.InitSlammer(isBase);
				coin = torchCoin;
				break;
			case CoinSlammerTypes.Light:
				LightCoinSlammer lightCoin = NewSlammer<LightCoinSlammer>(Prefab_LightCoinSlammer, position);
				GameObject slammerLight = null;
				if (Prefab_SlammerLight != null)
				{
					slammerLight = Instantiate(Prefab_SlammerLight, position, Quaternion.identity);
					slammerLight.transform.SetParent(transform, true);
				}
				lightCoin.InitSlammer(slammerLight, isBase);
				coin = lightCoin;
				break;
			default:
				return null;
		}
		coin.removeHandler += OnRemoveSlammer;
		coinSlammers.Add(coin);
		if (isDark)
		{
			coin.StartDarkStage();
		}
		return coin;
	}

	/// <summary>フィーバー用スラマー生成（属性・大・回復。他の種類はランダムな属性になる）</summary>
	private BaseFeverCoinSlammer CreateFeverCoinSlammer(CoinSlammerTypes type, Vector3 position)
	{
		BaseFeverCoinSlammer coin;
		if (type == CoinSlammerTypes.Heal)
		{
			HealFeverCoinSlammer healCoin = NewSlammer<HealFeverCoinSlammer>(Prefab_HealFeverCoinSlammer, position);
			healCoin.InitSlammer();
			coin = healCoin;
		}
		else if (IsBigAttributeType(type))
		{
			AttributeBigFeverCoinSlammer bigCoin = NewSlammer<AttributeBigFeverCoinSlammer>(Prefab_AttributeBigFeverCoinSlammer, position);
			bigCoin.InitSlammer(type, AttributeOf(type), 0);
			coin = bigCoin;
		}
		else
		{
			if (!IsNormalAttributeType(type))
			{
				type = NormalTypeOf(UnitAttribute.GetRandomAttribute());
			}
			AttributeFeverCoinSlammer attributeCoin = NewSlammer<AttributeFeverCoinSlammer>(Prefab_AttributeFeverCoinSlammer, position);
			attributeCoin.InitSlammer(type, AttributeOf(type));
			coin = attributeCoin;
		}
		feverCoinSlammers.Add(coin);
		return coin;
	}

	private T NewSlammer<T>(GameObject prefab, Vector3 position) where T : Component
	{
		GameObject slammerObject = prefab != null ? Instantiate(prefab, position, Quaternion.identity) : new GameObject(typeof(T).Name);
		slammerObject.transform.SetParent(transform, true);
		slammerObject.transform.position = position;
		slammerObject.transform.rotation = Quaternion.identity;
		slammerObject.tag = "SlammerEnemy";
		slammerObject.layer = LayerMask.NameToLayer("EnemySlammer");
		T component = slammerObject.GetComponent<T>();
		if (component == null)
		{
			component = slammerObject.AddComponent<T>();
		}
		return component;
	}

	/// <summary>
	/// 出現: the coin drops (Appear from the height, QuickAppear in place) and counts as landing until it
	/// is active and at rest (at most 2 s).
	/// </summary>
	private IEnumerator AppearSlammer(BaseCoinSlammer coin, float height, bool quick)
	{
		appearingSlammers.Add(coin);
		coin.StartCoroutine(quick ? coin.QuickAppear(height) : coin.Appear(height));
		float time = 0.0f;
		while (coin != null && !coin.IsActive && time < 1.0f)
		{
			time += Time.deltaTime;
			yield return null;
		}
		yield return new WaitForSeconds(0.25f);
		time = 0.0f;
		while (coin != null && !coin.IsSleep && time < 2.0f)
		{
			time += Time.deltaTime;
			yield return null;
		}
		appearingSlammers.Remove(coin);
	}

	private IEnumerator AppearFeverSlammer(BaseFeverCoinSlammer coin)
	{
		appearingSlammers.Add(coin);
		coin.StartCoroutine(coin.Appear(appearHeight));
		float time = 0.0f;
		while (coin != null && !coin.IsActive && time < 1.0f)
		{
			time += Time.deltaTime;
			yield return null;
		}
		yield return new WaitForSeconds(0.25f);
		appearingSlammers.Remove(coin);
	}

	/// <summary>落下中のスラマーの着地を待つ（上限つき）</summary>
	private IEnumerator WaitAppear(float limit)
	{
		float time = 0.0f;
		while (time < limit)
		{
			appearingSlammers.RemoveWhere(x => x == null);
			if (appearingSlammers.Count == 0)
			{
				break;
			}
			time += Time.deltaTime;
			yield return null;
		}
	}

	#endregion

	#region Board

	private void Update()
	{
		SweepSlammers(false);
		if (statusInvalidTurn > 0 && LiveSlammers().Any(x => x.IsStatusAbnormal))
		{
			RepairStatusAllSlammer();
		}
	}

	/// <summary>
	/// 片付け: coins that finished (clean and idle, which also catches those whose removeHandler never
	/// arrives) and coins fallen off the board leave; with dead, the idle dead ones too.
	/// </summary>
	private void SweepSlammers(bool dead)
	{
		foreach (BaseCoinSlammer coin in coinSlammers.ToArray())
		{
			if (coin == null)
			{
				coinSlammers.Remove(coin);
				continue;
			}
			if (changingSlammers.Contains(coin) || appearingSlammers.Contains(coin))
			{
				continue;
			}
			bool finished = coin.IsClean && !coin.IsProcessing;
			bool remains = dead && coin.IsDead && !coin.IsProcessing && !coin.IsActive;
			bool fallen = coin.transform.position.y < fallLimitY;
			if (finished || remains || fallen)
			{
				RemoveSlammer(coin);
			}
		}
	}

	private void RemoveSlammer(BaseCoinSlammer coin)
	{
		coinSlammers.Remove(coin);
		changingSlammers.Remove(coin);
		appearingSlammers.Remove(coin);
		if (coin != null)
		{
			coin.Disappear();
		}
	}

	/// <summary>盤面に残っている（反転・変化していない）スラマー</summary>
	private IEnumerable<BaseCoinSlammer> LiveSlammers()
	{
		coinSlammers.RemoveAll(x => x == null);
		return coinSlammers.Where(x => !x.IsDead && !x.IsClean && !changingSlammers.Contains(x));
	}

	/// <summary>変化・吸収できる（静止して稼働中の）スラマー</summary>
	private bool IsChangeable(BaseCoinSlammer coin)
	{
		return coin != null && coin.IsActive && !coin.IsDead && !coin.IsClean && !coin.IsMoving && !coin.IsProcessing
			&& !changingSlammers.Contains(coin) && coinSlammers.Contains(coin);
	}

	private List<BaseCoinSlammer> GetChangeableSlammers(Func<BaseCoinSlammer, bool> match)
	{
		coinSlammers.RemoveAll(x => x == null);
		return coinSlammers.Where(x => IsChangeable(x) && match(x)).ToList();
	}

	private List<BaseCoinSlammer> FindSlammersInRange(Vector3 center, float radius, int layerMask)
	{
		List<BaseCoinSlammer> result = new List<BaseCoinSlammer>();
		foreach (Collider hit in Physics.OverlapSphere(center, radius, layerMask))
		{
			if (hit.isTrigger || !hit.gameObject.CompareTag("SlammerEnemy"))
			{
				continue;
			}
			BaseCoinSlammer coin = coinSlammers.FirstOrDefault(x => x != null && x.gameObject == hit.gameObject);
			if (coin != null && !coin.IsDead && !coin.IsClean && !result.Contains(coin))
			{
				result.Add(coin);
			}
		}
		return result;
	}

	/// <summary>count 個をランダムに選ぶ（null なら全て）</summary>
	private static List<BaseCoinSlammer> PickRandom(List<BaseCoinSlammer> candidates, int? count)
	{
		List<BaseCoinSlammer> pool = new List<BaseCoinSlammer>(candidates);
		if (!count.HasValue || count.Value >= pool.Count)
		{
			return pool;
		}
		List<BaseCoinSlammer> picked = new List<BaseCoinSlammer>();
		for (int i = 0; i < count.Value && pool.Count > 0; i++)
		{
			int index = UnityEngine.Random.Range(0, pool.Count);
			picked.Add(pool[index]);
			pool.RemoveAt(index);
		}
		return picked;
	}

	private bool IsSlammerProcessing()
	{
		appearingSlammers.RemoveWhere(x => x == null);
		if (appearingSlammers.Count > 0)
		{
			return true;
		}
		foreach (BaseCoinSlammer coin in coinSlammers)
		{
			if (coin != null && (coin.IsProcessing || (coin.IsActive && coin.IsMoving)))
			{
				return true;
			}
		}
		foreach (BaseFeverCoinSlammer coin in feverCoinSlammers)
		{
			if (coin != null && (coin.IsProcessing || (coin.IsActive && coin.IsMoving)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>盤面（x, z の範囲）: BattleBridgeManager.StageRect, whichever way round its edges are.</summary>
	private Rect GetStageArea()
	{
		BattleBridgeManager bridge = Singleton<BattleBridgeManager>.Instance;
		if (bridge == null)
		{
			return DefaultStageArea;
		}
		Rect rect = bridge.StageRect;
		float xMin = Mathf.Min(rect.xMin, rect.xMax);
		float xMax = Mathf.Max(rect.xMin, rect.xMax);
		float zMin = Mathf.Min(rect.yMin, rect.yMax);
		float zMax = Mathf.Max(rect.yMin, rect.yMax);
		if (xMax - xMin < slammerRadius * 4.0f || zMax - zMin < slammerRadius * 4.0f)
		{
			return DefaultStageArea;
		}
		return new Rect(xMin, zMin, xMax - xMin, zMax - zMin);
	}

	/// <summary>盤面の位置（中央・四隅、スラマー一枚分内側）</summary>
	private Vector3 GetStagePosition(StagePositionTypes positionType)
	{
		Rect area = GetStageArea();
		float left = area.xMin + slammerRadius * 2.0f;
		float right = area.xMax - slammerRadius * 2.0f;
		float bottom = area.yMin + slammerRadius * 2.0f;
		float top = area.yMax - slammerRadius * 2.0f;
		switch (positionType)
		{
			case StagePositionTypes.TopLeft:
				return new Vector3(left, 0.0f, top);
			case StagePositionTypes.TopRight:
				return new Vector3(right, 0.0f, top);
			case StagePositionTypes.BottomLeft:
				return new Vector3(left, 0.0f, bottom);
			case StagePositionTypes.BottomRight:
				return new Vector3(right, 0.0f, bottom);
			default:
				return new Vector3(area.center.x, 0.0f, area.center.y);
		}
	}

	/// <summary>盤面の中央からの位置（x, z）をワールド座標に（盤内に収める）</summary>
	private Vector3 ToStagePosition(Vector3 offset)
	{
		Rect area = GetStageArea();
		return ClampToStage(new Vector3(area.center.x + offset.x, offset.y, area.center.y + offset.z));
	}

	private Vector3 ClampToStage(Vector3 position)
	{
		Rect area = GetStageArea();
		position.x = Mathf.Clamp(position.x, area.xMin + slammerRadius, area.xMax - slammerRadius);
		position.z = Mathf.Clamp(position.z, area.yMin + slammerRadius, area.yMax - slammerRadius);
		return position;
	}

	/// <summary>
	/// 空いている位置: of a few random points inside the board, the one farthest from the coins already
	/// there (the coins do not push each other away).
	/// </summary>
	private Vector3 GetRandomStagePosition(float height)
	{
		Rect area = GetStageArea();
		List<Vector3> occupied = new List<Vector3>();
		foreach (BaseCoinSlammer coin in coinSlammers)
		{
			if (coin != null && !coin.IsClean && !changingSlammers.Contains(coin))
			{
				occupied.Add(coin.transform.position);
			}
		}
		foreach (BaseFeverCoinSlammer coin in feverCoinSlammers)
		{
			if (coin != null && !coin.IsClean)
			{
				occupied.Add(coin.transform.position);
			}
		}
		Vector3 best = new Vector3(area.center.x, height, area.center.y);
		float bestDistance = -1.0f;
		for (int i = 0; i < 24; i++)
		{
			Vector3 candidate = new Vector3(
				UnityEngine.Random.Range(area.xMin + slammerRadius, area.xMax - slammerRadius),
				height,
				UnityEngine.Random.Range(area.yMin + slammerRadius, area.yMax - slammerRadius));
			float nearest = float.MaxValue;
			foreach (Vector3 other in occupied)
			{
				float dx = other.x - candidate.x;
				float dz = other.z - candidate.z;
				nearest = Mathf.Min(nearest, dx * dx + dz * dz);
			}
			if (nearest > bestDistance)
			{
				bestDistance = nearest;
				best = candidate;
			}
			if (nearest >= slammerRadius * slammerRadius * 16.0f)
			{
				break;
			}
		}
		return best;
	}

	/// <summary>チュートリアルの固定配置（盤面を均等に分けた格子）</summary>
	private List<Vector3> GetGridPositions(int count)
	{
		Rect area = GetStageArea();
		int columns = Mathf.Max(1, (int)Math.Ceiling(Math.Sqrt(count * area.width / Mathf.Max(area.height, 0.01f))));
		int rows = Mathf.Max(1, (int)Math.Ceiling((double)count / columns));
		List<Vector3> positions = new List<Vector3>();
		for (int i = 0; i < count; i++)
		{
			int column = i % columns;
			int row = i / columns;
			float x = area.xMin + area.width * (column + 0.5f) / columns;
			float z = area.yMin + area.height * (row + 0.5f) / rows;
			positions.Add(new Vector3(x, 0.0f, z));
		}
		return positions;
	}

	#endregion

	#region CoinSlammerTypes

	/// <summary>属性（玄武0 白虎1 青龍2 朱雀3）、属性のないスラマーは -1</summary>
	private static int AttributeOf(CoinSlammerTypes type)
	{
		switch (type)
		{
			case CoinSlammerTypes.AttributeNormalGenbu:
			case CoinSlammerTypes.AttributeBigGenbu:
				return UnitAttribute.GENBU;
			case CoinSlammerTypes.AttributeNormalByakko:
			case CoinSlammerTypes.AttributeBigByakko:
				return UnitAttribute.BYAKKO;
			case CoinSlammerTypes.AttributeNormalSeiryu:
			case CoinSlammerTypes.AttributeBigSeiryu:
				return UnitAttribute.SEIRYU;
			case CoinSlammerTypes.AttributeNormalSuzaku:
			case CoinSlammerTypes.AttributeBigSuzaku:
				return UnitAttribute.SUZAKU;
		}
		return UnitAttribute.None;
	}

	private static CoinSlammerTypes NormalTypeOf(int attribute)
	{
		switch (attribute)
		{
			case UnitAttribute.GENBU: return CoinSlammerTypes.AttributeNormalGenbu;
			case UnitAttribute.BYAKKO: return CoinSlammerTypes.AttributeNormalByakko;
			case UnitAttribute.SEIRYU: return CoinSlammerTypes.AttributeNormalSeiryu;
			case UnitAttribute.SUZAKU: return CoinSlammerTypes.AttributeNormalSuzaku;
		}
		return CoinSlammerTypes.Unknown;
	}

	private static CoinSlammerTypes BigTypeOf(int attribute)
	{
		switch (attribute)
		{
			case UnitAttribute.GENBU: return CoinSlammerTypes.AttributeBigGenbu;
			case UnitAttribute.BYAKKO: return CoinSlammerTypes.AttributeBigByakko;
			case UnitAttribute.SEIRYU: return CoinSlammerTypes.AttributeBigSeiryu;
			case UnitAttribute.SUZAKU: return CoinSlammerTypes.AttributeBigSuzaku;
		}
		return CoinSlammerTypes.Unknown;
	}

	private static bool IsNormalAttributeType(CoinSlammerTypes type)
	{
		return type >= CoinSlammerTypes.AttributeNormalGenbu && type <= CoinSlammerTypes.AttributeNormalSuzaku;
	}

	private static bool IsBigAttributeType(CoinSlammerTypes type)
	{
		return type >= CoinSlammerTypes.AttributeBigGenbu && type <= CoinSlammerTypes.AttributeBigSuzaku;
	}

	/// <summary>ギミック（ペイント〜腐敗）とエンチャント（バケツ・たいまつ・ライト）</summary>
	private static bool IsGimmickType(CoinSlammerTypes type)
	{
		return type >= CoinSlammerTypes.SprayGenbu && type <= CoinSlammerTypes.Light;
	}

	#endregion
}
