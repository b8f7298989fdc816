/*
 * Plays four attack effect sequences against one enemy, one after another, at startup, spawning a
 * floating damage number and a particle burst for each hit. Awake instantiates, for each attack, a
 * particle prefab under the enemy and a damage-label prefab under the UI anchor, and caches their
 * children. Start runs a coroutine that runs Attack for each entry in order and waits for each to
 * finish. Attack walks through the hit indices and picks an effect stage from the cumulative
 * counts in m_effectTimes. Damage shows one number, pulses the matching label, plays that stage's
 * particles for 0.1 seconds and can shake the screen. Awake indexes m_attacks from 0 to 3
 * directly, so the array needs at least four filled entries.
 */
using UnityEngine;
using System.Collections;

public class EffectTest2 : MonoBehaviour
{
	/// <summary>
	/// Inspector settings for one attack, plus runtime references that Awake fills in: the particle
	/// root, its four stage effects and the three label components.
	/// </summary>
	[System.Serializable]
	public class sAttack
	{
		public GameObject m_target;
		private Animator m_targetAnimator;
		public DamageStr.DamageType m_damageType;                //ダメージタイプ
		public DamageStr.DamageAttribute m_damageAttribute = DamageStr.DamageAttribute.RED;
		public int m_attackCount;
		public int m_bonusDamage;
		public int m_specialBonusDamage;
		private GameObject m_damageStrParent;
		private GameObject m_particleParent;
		/// <summary>
		/// Indices 0, 1 and 2 hold the Good, Bad and Killer labels, matching the switch in Damage.
		/// </summary>
		private DamageStr[] m_damageStrs = new DamageStr[3];
		/// <summary>
		/// One effect object per attack stage, 0 to 3; Attack picks the index and passes it to
		/// Damage.
		/// </summary>
		private GameObject[] m_effects = new GameObject[4];

		public Animator targetAnimator { get { return m_targetAnimator; } set { m_targetAnimator = value; } }
		public GameObject damageStrParent { get { return m_damageStrParent; } set { m_damageStrParent = value; } }
		public DamageStr[] damageStrs { get { return m_damageStrs; } set { m_damageStrs = value; } }
		public GameObject[] effects { get { return m_effects; } set { m_effects = value; } }
		public GameObject particleParent { get { return m_particleParent; } set { m_particleParent = value; } }
	}

	/// <summary>
	/// Hits per stage. With {3,3,3,3}, hits 0–2 use stage 0, hits 3–5 use stage 1, hits 6–8 use
	/// stage 2 and hit 9 onward uses stage 3.
	/// </summary>
	int[] m_effectTimes = { 3, 3, 3, 3 };
	public sAttack[] m_attacks = new sAttack[4];
	public GameObject m_targetEnemy;
	public GameObject m_targetEnemeyUIPos;
	Animator m_damageStrAnimator;

	private bool m_isNowDamage;

	Animator m_enemyAnimator;
	private ScreenVibration m_screenVibration;

	public bool m_isScreenVibration;

	void Awake()
	{
		// The two arrays are paired by index: attack i loads the prefab attackStrs[i] and looks up
		// children named effectStrs[i] followed by 1 to 4.
		string[] attackStrs = { "Fire", "Thunder", "Wind", "Water" };
		string[] effectStrs = { "fire_effect_", "thander_effect_", "wind_effect_", "water_effect_" };
		for (int i = 0; i < 4; i++)
		{
			m_attacks[i].particleParent = (GameObject)Instantiate(Resources.Load<GameObject>(attackStrs[i]));
			m_attacks[i].particleParent.transform.SetParent(m_targetEnemy.transform, false);
			// ここはcloneが出るバグがあるのでしっかりルート指定
			m_attacks[i].particleParent.name += "player" + (i+1);
			for (int j = 0; j < 4; j++)
			{
				Transform parentTransform = m_attacks[i].particleParent.transform;
				// If a child is missing, .gameObject throws, so each prefab must contain children
				// numbered 1 through 4.
				m_attacks[i].effects[j] = parentTransform.FindChild(effectStrs[i] + (j + 1)).gameObject;
			}
		}

		m_enemyAnimator = FindObjectOfType<Animator>();
		m_screenVibration = GetComponent<ScreenVibration>();
		foreach (sAttack attack in m_attacks)
		{
			// Each attack gets its own copy of the label prefab under the shared UI anchor, and
			// every attack aims at the same m_targetEnemy.
			attack.damageStrParent = (GameObject)Instantiate(Resources.Load<GameObject>("DamageStrs"));
			attack.damageStrParent.transform.SetParent(m_targetEnemeyUIPos.transform, false);
			attack.m_target = m_targetEnemy;
			attack.targetAnimator = attack.m_target.GetComponent<Animator>();
			attack.damageStrs[0] = attack.damageStrParent.transform.FindChild("Good").gameObject.GetComponent<DamageStr>();
			attack.damageStrs[1] = attack.damageStrParent.transform.FindChild("Bad").gameObject.GetComponent<DamageStr>();
			attack.damageStrs[2] = attack.damageStrParent.transform.FindChild("Killer").gameObject.GetComponent<DamageStr>();
		}
	}

	void Start()
	{
		StartCoroutine("EffectTestFunction");
	}

	IEnumerator EffectTestFunction()
	{
		// The flag stays true for the whole sequence and is cleared only after the last attack's
		// coroutine returns.
		m_isNowDamage = true;
		foreach (sAttack attack in m_attacks)
		{
			// ダメージが終わるまで次の攻撃を待つ
			yield return Attack(attack);
		}
		m_isNowDamage = false;
	}
	
	IEnumerator Attack(sAttack attack)
	{
		int attackCount = attack.m_attackCount;
		int attackStage = 0;
		for (int i = 0; i < attackCount; i++)
		{
			// This is true only on the final hit, and only when a bonus is positive. Example: with
			// m_attackCount 5 and m_bonusDamage 100, hits 0–3 are normal, and hit 4 waits 0.5
			// seconds before adding the 100.
			bool isLastAttack = (i == attackCount - 1 && (attack.m_bonusDamage > 0 || attack.m_specialBonusDamage > 0));

			if (isLastAttack)
			{
				yield return new WaitForSeconds(0.5f);
			}

			// The stage changes only when i lands exactly on a boundary, so it carries over
			// between boundaries and never goes back down.
			if (i == m_effectTimes[0])
			{
				attackStage = 1;
			}
			else if (i == m_effectTimes[0] + m_effectTimes[1])
			{
				attackStage = 2;
			}
			else if (i == m_effectTimes[0] + m_effectTimes[1] + m_effectTimes[2])
			{
				attackStage = 3;
			}
			// Yielding the nested IEnumerator makes Unity wait for Damage to finish, so each hit
			// takes about 0.1 seconds.
			yield return Damage(attack, attackStage, isLastAttack);
		}
	}
	
	IEnumerator Damage(sAttack attack,int attackStage,bool isLastAttack)
	{
		// Integer Random.Range excludes its maximum, so x falls in -25..24 and y falls in -60..19.
		int randomX = Random.Range(-25, 25);
		int randomY = Random.Range(-60, 20);
        GameObject damageStr = (GameObject)Instantiate(Resources.Load<GameObject>("Number"));
        damageStr.transform.position = new Vector3(randomX, randomY);
		// Passing false keeps the local values, so the random position becomes an offset from the
		// label parent.
		damageStr.transform.SetParent(attack.damageStrParent.transform, false);
		var number = damageStr.GetComponent<DamageStrNumber>();
		bool isBonusAttack = false;
		if(isLastAttack){
			isBonusAttack = true;
		}

		// The base damage is 500–799. On a bonus hit both bonuses are added: for example 650 + 100
		// + 50 = 800.
		int damage = Random.Range (500, 800);
		if (isBonusAttack) {
			damage += attack.m_bonusDamage;
			damage += attack.m_specialBonusDamage;
		}

		number.SetDamageType(attack.m_damageType);
		number.SetDamageAttribulte(attack.m_damageAttribute);
		number.Damage(isLastAttack, damage);

		// NORMAL shows only the number. Good, Bad and Killer also pulse their label, with a value
		// of 0.
		switch (attack.m_damageType)
		{
			case DamageStr.DamageType.GOOD:
				damageStr.name += "Good";
				attack.damageStrs[0].Damage(isBonusAttack, 0);
				break;
			case DamageStr.DamageType.BAD:
				damageStr.name += "Bad";
				attack.damageStrs[1].Damage(isBonusAttack, 0);
				break;
			case DamageStr.DamageType.KILLER:
				damageStr.name += "Killer";
				attack.damageStrs[2].Damage(isBonusAttack, 0);
				break;
			case DamageStr.DamageType.NORMAL:
                damageStr.name += "Normal";
				break;
		}

		ParticleSystem[] effects = null;
		// Only the current stage's particle systems, including those on child objects, are played.
		effects = attack.effects[attackStage].GetComponentsInChildren<ParticleSystem>();

		foreach (ParticleSystem particle in effects) 
		{
			particle.Play ();
        }

		if ( m_isScreenVibration) {
			m_screenVibration.Vibration (new Vector2 (0.2f, 0.3f));
		}

		// This wait sets the hit pace; the particles are stopped afterwards, so each burst lasts
		// 0.1 seconds.
		yield return new WaitForSeconds (0.1f);
			
		foreach (ParticleSystem particle in effects) 
		{
			particle.Stop();
		}
	}
}
