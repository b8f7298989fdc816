using System.Collections;
using UnityEngine;

/// <summary>
/// Battle effects. Each Generate… makes a copy of one effect prefab at the given point: board and
/// status effects under this manager (world space), texts, logos and UI effects on the front
/// particle canvas of BattleBridgeManager. A plain effect plays its ParticleSystem and is removed
/// by DestroyMyself after its time; orbs, enemy shots and damage numbers are moved and removed by
/// their own scripts (NLOrbMove, MoveCoinOrb, NLAttackEffectMove, BattleDamageBmpText).
/// </summary>
public class NLParticleManager : Singleton<NLParticleManager>
{
	//----------------------------------------
	// 表示時間 (秒)
	//----------------------------------------
	private const float ShortEffectTime = 0.5f;		// 着弾・シールド・コイン到着
	private const float NormalEffectTime = 1.0f;	// バフ・デバフ・状態異常・撃破
	private const float LongEffectTime = 1.5f;		// 範囲攻撃・スプレー・マグネット・時間操作
	private const float LogoEffectTime = 0.8f;		// 弱点・耐性ロゴ
	private const float FlyTextTime = 2.0f;			// 飛び文字 (BattleFlyText の移動時間)
	private const float FireWorkTime = 2.0f;		// 花火ひとつ
	private const int FireWorkBurstCount = 3;		// 花火一回の発数
	private const float FireWorkInterval = 0.15f;	// 花火の発射間隔
	private const float FireWorkSpread = 2.0f;		// 花火の散らばり (x, z)
	private const float ScreenPlaneDistance = 8.0f;	// ワールド→画面変換の距離 (スラマー UI と同じ)

	//----------------------------------------
	// 状態アイコン
	//----------------------------------------
	[SerializeField]
	private Sprite attackCounterSprite;
	[SerializeField]
	private Sprite attackSpecialCounterSprite;
	[SerializeField]
	private Sprite paralysisSprite;
	[SerializeField]
	private Sprite shieldSprite;
	[SerializeField]
	private Sprite skillSealedSprite;
	[SerializeField]
	private Sprite stunSprite;
	[SerializeField]
	private Sprite zombieSprite;
	// SlammerStatusTypes の値で引く (足りない分は Awake で空のスプライトを作る)
	[SerializeField]
	private Sprite[] buffStatusImages;
	[SerializeField]
	private Sprite[] debuffStatusImages;
	// PoisonTypes.Level1..Level3
	[SerializeField]
	private Sprite[] poisonIconImages;
	// ダメージ数字のフォント: 玄武, 白虎, 青龍, 朱雀, 属性無し
	[SerializeField]
	private Font[] bmpFonts;

	// 盤面下端 (マグネット演出, チュートリアルのランプ)
	[SerializeField]
	private GameObject bottomPosition;

	//----------------------------------------
	// 属性別プレハブ
	//----------------------------------------
	[SerializeField] private GameObject orbGenbu;
	[SerializeField] private GameObject orbByakko;
	[SerializeField] private GameObject orbSeiryu;
	[SerializeField] private GameObject orbSuzaku;
	[SerializeField] private GameObject orbNormal;

	[SerializeField] private GameObject attackEffect1Genbu;
	[SerializeField] private GameObject attackEffect1Byakko;
	[SerializeField] private GameObject attackEffect1Seiryu;
	[SerializeField] private GameObject attackEffect1Suzaku;
	[SerializeField] private GameObject attackEffect1Normal;

	[SerializeField] private GameObject attackEffect4Genbu;
	[SerializeField] private GameObject attackEffect4Byakko;
	[SerializeField] private GameObject attackEffect4Seiryu;
	[SerializeField] private GameObject attackEffect4Suzaku;
	[SerializeField] private GameObject attackEffect4Normal;

	[SerializeField] private GameObject enemyAttackGenbu;
	[SerializeField] private GameObject enemyAttackByakko;
	[SerializeField] private GameObject enemyAttackSeiryu;
	[SerializeField] private GameObject enemyAttackSuzaku;
	[SerializeField] private GameObject enemyAttackNormal;

	[SerializeField] private GameObject enemyAttackStartGenbu;
	[SerializeField] private GameObject enemyAttackStartByakko;
	[SerializeField] private GameObject enemyAttackStartSeiryu;
	[SerializeField] private GameObject enemyAttackStartSuzaku;
	[SerializeField] private GameObject enemyAttackStartNormal;

	//----------------------------------------
	// 文字・UI
	//----------------------------------------
	[SerializeField] private GameObject coinOrbPrefab;
	[SerializeField] private GameObject flyTextPrefab;
	[SerializeField] private GameObject flyDownTextPrefab;
	[SerializeField] private GameObject damageBmpTextPrefab;
	[SerializeField] private GameObject weakDamageLogoPrefab;
	[SerializeField] private GameObject strongDamageLogoPrefab;
	[SerializeField] private GameObject coinArrivalEffect;
	[SerializeField] private GameObject dopingUIEffect;
	[SerializeField] private GameObject recoveryUIEffect;

	//----------------------------------------
	// 単発エフェクト
	//----------------------------------------
	[SerializeField] private GameObject buffCounterEffect;
	[SerializeField] private GameObject buffDropRateEffect;
	[SerializeField] private GameObject buffRemoveEffect;
	[SerializeField] private GameObject buffShieldEffect;
	[SerializeField] private GameObject buffStatusDownEffect;
	[SerializeField] private GameObject buffStatusUpEffect;
	[SerializeField] private GameObject deadEffect;
	[SerializeField] private GameObject directAttackEffect;
	[SerializeField] private GameObject explosionRangeEffect;
	[SerializeField] private GameObject flameBurningEffect;
	[SerializeField] private GameObject healReverseEffect;
	[SerializeField] private GameObject paralysisEffect;
	[SerializeField] private GameObject poisonEffect;
	[SerializeField] private GameObject poisonGasEffect;
	[SerializeField] private GameObject rangeAttackEffect;
	[SerializeField] private GameObject rareDropEffect;
	[SerializeField] private GameObject repairEffect;
	[SerializeField] private GameObject shieldDamageEffect;
	[SerializeField] private GameObject skillSealedEffect;
	[SerializeField] private GameObject slammerAbsorptionEffect;
	[SerializeField] private GameObject slammerChangeEffect;
	[SerializeField] private GameObject slammerMagnetEffect;
	[SerializeField] private GameObject sprayGenbuEffect;
	[SerializeField] private GameObject sprayByakkoEffect;
	[SerializeField] private GameObject spraySeiryuEffect;
	[SerializeField] private GameObject spraySuzakuEffect;
	[SerializeField] private GameObject timeFastEffect;
	[SerializeField] private GameObject timeSlowEffect;
	[SerializeField] private GameObject waterSplashEffect;
	[SerializeField] private GameObject fireWorkRed;
	[SerializeField] private GameObject fireWorkBlue;
	[SerializeField] private GameObject fireWorkGreen;
	[SerializeField] private GameObject fireWorkYellow;

	void Awake()
	{
		// シーンに無い分の状態アイコンとフォントは空のものを用意する
		int statusCount = System.Enum.GetValues(typeof(SlammerStatusTypes)).Length;
		buffStatusImages = FillSprites(buffStatusImages, statusCount, "BuffStatus_");
		debuffStatusImages = FillSprites(debuffStatusImages, statusCount, "DebuffStatus_");
		poisonIconImages = FillSprites(poisonIconImages, 3, "PoisonIcon_");
		if (bmpFonts == null || bmpFonts.Length < 5) {
			Font[] fonts = new Font[5];
			string[] names = { "BmpFontGenbu", "BmpFontByakko", "BmpFontSeiryu", "BmpFontSuzaku", "BmpFontNormal" };
			for (int i = 0; i < fonts.Length; i++) {
				fonts[i] = (bmpFonts != null && i < bmpFonts.Length && bmpFonts[i] != null) ? bmpFonts[i] : new Font { name = names[i] };
			}
			bmpFonts = fonts;
		}
	}

	private static Sprite[] FillSprites(Sprite[] sprites, int count, string prefix)
	{
		Sprite[] filled = new Sprite[Mathf.Max(count, sprites == null ? 0 : sprites.Length)];
		for (int i = 0; i < filled.Length; i++) {
			filled[i] = (sprites != null && i < sprites.Length && sprites[i] != null) ? sprites[i] : new Sprite { name = prefix + i };
		}
		return filled;
	}

	//----------------------------------------
	// 状態アイコン
	//----------------------------------------
	public Sprite AttackCounterSprite { get { return attackCounterSprite; } }
	public Sprite AttackSpecialCounterSprite { get { return attackSpecialCounterSprite; } }
	public Sprite ParalysisSprite { get { return paralysisSprite; } }
	public Sprite ShieldSprite { get { return shieldSprite; } }
	public Sprite SkillSealedSprite { get { return skillSealedSprite; } }
	public Sprite StunSprite { get { return stunSprite; } }
	public Sprite ZombieSprite { get { return zombieSprite; } }

	public GameObject BottomPosition { get { return bottomPosition; } }

	public Sprite GetBuffStatusTypeImage(SlammerStatusTypes statusType)
	{
		return SpriteAt(buffStatusImages, (int)statusType);
	}

	public Sprite GetDeBuffStatusTypeImage(SlammerStatusTypes statusType)
	{
		return SpriteAt(debuffStatusImages, (int)statusType);
	}

	/// <summary>Level1..Level3 give their icon; any other value (no poison) gives null.</summary>
	public Sprite GetPoisonIconImage(PoisonTypes poisonType)
	{
		return SpriteAt(poisonIconImages, (int)poisonType - 1);
	}

	private static Sprite SpriteAt(Sprite[] sprites, int index)
	{
		if (sprites == null || index < 0 || index >= sprites.Length) {
			return null;
		}
		return sprites[index];
	}

	/// <summary>The damage number font of the attacker's attribute; no attribute gives the plain one.</summary>
	public Font GetBmpFont(int attribute)
	{
		if (bmpFonts == null || bmpFonts.Length == 0) {
			return null;
		}
		int index = UnitAttribute.IsAttribute(attribute) ? attribute : bmpFonts.Length - 1;
		return bmpFonts[Mathf.Min(index, bmpFonts.Length - 1)];
	}

	//----------------------------------------
	// ゲージポイントのオーブ
	//----------------------------------------
	/// <summary>
	/// An orb of the coin's attribute flies from the coin to the player's icon; on arrival it adds
	/// the points to the player's gauge view. Returns how long it takes (flight and linger), so the
	/// caller can wait for every orb. No points: no orb and 0.
	/// </summary>
	public float GenerateOrbEffect(Vector3 startPosition, Vector3 endPosition, int playerNo, int point, int attribute)
	{
		if (point <= 0) {
			return 0f;
		}
		GameObject prefab = ByAttribute(attribute, orbGenbu, orbByakko, orbSeiryu, orbSuzaku, orbNormal);
		GameObject orb = Spawn(prefab, startPosition, transform);
		if (orb == null) {
			return 0f;
		}
		PlayParticle(orb, 0f, true);
		return orb.GetComponent<NLOrbMove>().StartMove(startPosition, endPosition, playerNo, point);
	}

	/// <summary>A coin orb flies from the tap to a slot lamp, which lights when it arrives.</summary>
	public void GenerateCoinOrbEffect(Vector3 startPosition, Vector3 endPosition, int lampIndex, bool isStraightMove)
	{
		GameObject orb = Spawn(coinOrbPrefab, startPosition, transform);
		if (orb == null) {
			return;
		}
		PlayParticle(orb, 0f, true);
		orb.GetComponent<MoveCoinOrb>().StartMove(startPosition, endPosition, lampIndex, isStraightMove);
	}

	//----------------------------------------
	// 攻撃
	//----------------------------------------
	/// <summary>
	/// The looping hit effect of one member's normal attacks: it stays until the caller destroys it,
	/// and the caller moves it onto each target.
	/// </summary>
	public GameObject GenerateAttributeAttackEffect1(int attribute, Vector3 position)
	{
		GameObject prefab = ByAttribute(attribute, attackEffect1Genbu, attackEffect1Byakko, attackEffect1Seiryu, attackEffect1Suzaku, attackEffect1Normal);
		GameObject effect = Spawn(prefab, position, transform);
		if (effect != null) {
			PlayParticle(effect, 0f, true);
		}
		return effect;
	}

	/// <summary>The single hit effect of a bonus attack.</summary>
	public void GenerateAttributeAttackEffect4(int attribute, Vector3 position)
	{
		GameObject prefab = ByAttribute(attribute, attackEffect4Genbu, attackEffect4Byakko, attackEffect4Seiryu, attackEffect4Suzaku, attackEffect4Normal);
		Generate(prefab, position, NormalEffectTime, transform);
	}

	/// <summary>The enemy's shot: it flies from the enemy to the player and bursts there (NLAttackEffectMove).</summary>
	public void GenerateEnemyAttackEffect(Vector3 startPosition, Vector3 endPosition, int attribute)
	{
		GameObject prefab = ByAttribute(attribute, enemyAttackGenbu, enemyAttackByakko, enemyAttackSeiryu, enemyAttackSuzaku, enemyAttackNormal);
		GameObject shot = Spawn(prefab, startPosition, transform);
		if (shot == null) {
			return;
		}
		shot.GetComponent<NLAttackEffectMove>().StartMove(startPosition, endPosition);
	}

	/// <summary>The charge at the enemy before its shot.</summary>
	public void GenerateEnemyAttackStartEffect(Vector3 position, int attribute)
	{
		GameObject prefab = ByAttribute(attribute, enemyAttackStartGenbu, enemyAttackStartByakko, enemyAttackStartSeiryu, enemyAttackStartSuzaku, enemyAttackStartNormal);
		Generate(prefab, position, ShortEffectTime, transform);
	}

	public void GenerateDirectAttackEffect(Vector3 position) { Generate(directAttackEffect, position, ShortEffectTime, transform); }
	public void GenerateRangeAttackEffect(Vector3 position) { Generate(rangeAttackEffect, position, NormalEffectTime, transform); }
	public void GenerateShieldDamageEffect(Vector3 position) { Generate(shieldDamageEffect, position, ShortEffectTime, transform); }
	public void GenerateDeadEffect(Vector3 position) { Generate(deadEffect, position, NormalEffectTime, transform); }

	//----------------------------------------
	// 文字
	//----------------------------------------
	/// <summary>The damage number over the enemy, in the attacker's font; it fades and removes itself (BattleDamageBmpText).</summary>
	public void GenerateDamageBmpText(AttackDamageInfo damageInfo, Vector3 position)
	{
		GameObject text = Spawn(damageBmpTextPrefab, position, FrontCanvas);
		if (text == null) {
			return;
		}
		text.GetComponent<BattleDamageBmpText>().SetText(damageInfo);
	}

	/// <summary>A rising text over a point of the board (a coin, a player slammer).</summary>
	public void GenerateFlyText(string text, Vector3 position, Color color, int fontSize)
	{
		GameObject fly = Spawn(flyTextPrefab, BoardToCanvas(position), BoardCanvas);
		if (fly == null) {
			return;
		}
		fly.GetComponent<BattleFlyText>().SetText(text, color, fontSize);
		DestroyAfter(fly, FlyTextTime);
	}

	/// <summary>A falling text over a point of the board (debuffs).</summary>
	public void GenerateFlyDownText(string text, Vector3 position, Color color, int fontSize)
	{
		GameObject fly = Spawn(flyDownTextPrefab, BoardToCanvas(position), BoardCanvas);
		if (fly == null) {
			return;
		}
		fly.GetComponent<BattleFlyDownText>().SetText(text, color, fontSize);
		DestroyAfter(fly, FlyTextTime);
	}

	/// <summary>A rising text at a point of the UI (heals, gauge points, healed damage).</summary>
	public void GenerateFlyTextUI(string text, Vector3 position, Color color, int fontSize)
	{
		GameObject fly = Spawn(flyTextPrefab, position, FrontCanvas);
		if (fly == null) {
			return;
		}
		fly.GetComponent<BattleFlyText>().SetText(text, color, fontSize);
		DestroyAfter(fly, FlyTextTime);
	}

	public void GenerateWeakDamageLogoEffect(Vector3 position) { Generate(weakDamageLogoPrefab, position, LogoEffectTime, FrontCanvas); }
	public void GenerateStrongDamageLogoEffect(Vector3 position) { Generate(strongDamageLogoPrefab, position, LogoEffectTime, FrontCanvas); }

	//----------------------------------------
	// UI
	//----------------------------------------
	public void GenerateCoinArrivalEffect(Vector3 position) { Generate(coinArrivalEffect, position, ShortEffectTime, FrontCanvas); }
	public void GenerateDopingUIEffect(Vector3 position) { Generate(dopingUIEffect, position, NormalEffectTime, FrontCanvas); }
	public void GenerateRecoveryUIEffect(Vector3 position) { Generate(recoveryUIEffect, position, NormalEffectTime, FrontCanvas); }

	//----------------------------------------
	// バフ・デバフ・状態異常
	//----------------------------------------
	public void GenerateBuffCounterEffect(Vector3 position) { Generate(buffCounterEffect, position, NormalEffectTime, transform); }
	public void GenerateBuffDropRateEffect(Vector3 position) { Generate(buffDropRateEffect, position, NormalEffectTime, transform); }
	public void GenerateBuffRemoveEffect(Vector3 position) { Generate(buffRemoveEffect, position, NormalEffectTime, transform); }
	public void GenerateBuffShieldEffect(Vector3 position) { Generate(buffShieldEffect, position, NormalEffectTime, transform); }
	public void GenerateBuffStatusDownEffect(Vector3 position) { Generate(buffStatusDownEffect, position, NormalEffectTime, transform); }
	public void GenerateBuffStatusUpEffect(Vector3 position) { Generate(buffStatusUpEffect, position, NormalEffectTime, transform); }
	public void GenerateHealReverseEffect(Vector3 position) { Generate(healReverseEffect, position, NormalEffectTime, transform); }
	public void GenerateParalysisEffect(Vector3 position) { Generate(paralysisEffect, position, NormalEffectTime, transform); }
	public void GeneratePoisonEffect(Vector3 position) { Generate(poisonEffect, position, NormalEffectTime, transform); }
	public void GenerateSkillSealedEffect(Vector3 position) { Generate(skillSealedEffect, position, NormalEffectTime, transform); }
	public void GenerateTimeFastEffect(Vector3 position) { Generate(timeFastEffect, position, LongEffectTime, transform); }
	public void GenerateTimeSlowEffect(Vector3 position) { Generate(timeSlowEffect, position, LongEffectTime, transform); }

	//----------------------------------------
	// 盤面のスラマー
	//----------------------------------------
	public void GenerateExplosionRangeEffect(Vector3 position) { Generate(explosionRangeEffect, position, LongEffectTime, transform); }
	public void GenerateFlameBurningEffect(Vector3 position) { Generate(flameBurningEffect, position, LongEffectTime, transform); }
	public void GeneratePoisonGasEffect(Vector3 position) { Generate(poisonGasEffect, position, LongEffectTime, transform); }
	public void GenerateWaterSplashEffect(Vector3 position) { Generate(waterSplashEffect, position, LongEffectTime, transform); }
	public void GenerateRepairEffect(Vector3 position) { Generate(repairEffect, position, NormalEffectTime, transform); }
	public void GenerateSlammerAbsorptionEffect(Vector3 position) { Generate(slammerAbsorptionEffect, position, NormalEffectTime, transform); }
	public void GenerateSlammerChangeEffect(Vector3 position) { Generate(slammerChangeEffect, position, NormalEffectTime, transform); }
	public void GenerateSlammerMagnetEffect(Vector3 position) { Generate(slammerMagnetEffect, position, LongEffectTime, transform); }
	public void GenerateSprayGenbuEffect(Vector3 position) { Generate(sprayGenbuEffect, position, LongEffectTime, transform); }
	public void GenerateSprayByakkoEffect(Vector3 position) { Generate(sprayByakkoEffect, position, LongEffectTime, transform); }
	public void GenerateSpraySeiryuEffect(Vector3 position) { Generate(spraySeiryuEffect, position, LongEffectTime, transform); }
	public void GenerateSpraySuzakuEffect(Vector3 position) { Generate(spraySuzakuEffect, position, LongEffectTime, transform); }
	public void GenerateRareDropEffect(Vector3 position) { Generate(rareDropEffect, position, FireWorkTime, transform); }

	//----------------------------------------
	// 花火 (勝利演出)
	//----------------------------------------
	/// <summary>
	/// A burst of FireWorkBurstCount fireworks of random colours: the first at the point, the others
	/// scattered around it, FireWorkInterval apart.
	/// </summary>
	public void GenerateRandomFireWork(Vector3 position)
	{
		StartCoroutine(FireWorkBurst(position));
	}

	private IEnumerator FireWorkBurst(Vector3 position)
	{
		GameObject[] colors = { fireWorkRed, fireWorkBlue, fireWorkGreen, fireWorkYellow };
		for (int i = 0; i < FireWorkBurstCount; i++) {
			Vector3 pos = position;
			if (i > 0) {
				yield return new WaitForSeconds(FireWorkInterval);
				pos = new Vector3(position.x + Random.Range(-FireWorkSpread, FireWorkSpread),
					position.y + Random.Range(0f, FireWorkSpread),
					position.z + Random.Range(-FireWorkSpread, FireWorkSpread));
			}
			Generate(colors[Random.Range(0, colors.Length)], pos, FireWorkTime, transform);
		}
	}

	//----------------------------------------
	// 共通処理
	//----------------------------------------
	private static GameObject ByAttribute(int attribute, GameObject genbu, GameObject byakko, GameObject seiryu, GameObject suzaku, GameObject normal)
	{
		switch (attribute) {
		case UnitAttribute.GENBU:
			return genbu;
		case UnitAttribute.BYAKKO:
			return byakko;
		case UnitAttribute.SEIRYU:
			return seiryu;
		case UnitAttribute.SUZAKU:
			return suzaku;
		}
		return normal;
	}

	/// <summary>A copy of the prefab at the world position, under the parent; null without a prefab.</summary>
	private GameObject Spawn(GameObject prefab, Vector3 position, Transform parent)
	{
		if (prefab == null) {
			return null;
		}
		return (GameObject)Instantiate(prefab, position, Quaternion.identity, parent);
	}

	/// <summary>A plain effect: its particles play for the time, then DestroyMyself removes it.</summary>
	private GameObject Generate(GameObject prefab, Vector3 position, float time, Transform parent)
	{
		GameObject effect = Spawn(prefab, position, parent);
		if (effect == null) {
			return null;
		}
		PlayParticle(effect, time, false);
		DestroyAfter(effect, time);
		return effect;
	}

	private static void PlayParticle(GameObject effect, float time, bool loop)
	{
		ParticleSystem particle = effect.GetComponent<ParticleSystem>();
		if (particle == null) {
			return;
		}
		ParticleSystem.MainModule main = particle.main;
		main.loop = loop;
		if (time > 0f) {
			main.duration = time;
		}
		particle.Play();
	}

	private static void DestroyAfter(GameObject effect, float time)
	{
		DestroyMyself destroyer = effect.GetComponent<DestroyMyself>() ?? effect.AddComponent<DestroyMyself>();
		destroyer.m_destroyTime = time;
	}

	/// <summary>The canvas over the battle where texts, logos and UI effects are drawn.</summary>
	private Transform FrontCanvas
	{
		get {
			BattleBridgeManager bridge = Singleton<BattleBridgeManager>.Instance;
			return (bridge != null && bridge.Canvas_FrontParticle != null) ? bridge.Canvas_FrontParticle : transform;
		}
	}

	/// <summary>The canvas of the texts over the board's slammers.</summary>
	private Transform BoardCanvas
	{
		get {
			BattleBridgeManager bridge = Singleton<BattleBridgeManager>.Instance;
			return (bridge != null && bridge.Canvas_SlammerEffect != null) ? bridge.Canvas_SlammerEffect : transform;
		}
	}

	/// <summary>A point of the board, as the position on the screen canvas the slammer UI uses.</summary>
	private Vector3 BoardToCanvas(Vector3 position)
	{
		BattleBridgeManager bridge = Singleton<BattleBridgeManager>.Instance;
		return bridge != null ? bridge.WorldToScreenPoint(position, ScreenPlaneDistance) : position;
	}
}
