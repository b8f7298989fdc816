/*
 * Simple data holders for slammer combat: a lock-on target with its contact point, timed status
 * corrections, enchantments with a trigger chance, and condition flags for poison, paralysis and
 * stun. SlammerStatus counts down its remaining turns with TurnElapsed. SlammerEnchant only ever
 * raises its chance.
 */
using UnityEngine;
using System;

//ロックオン情報クラス
public class LockOnComponent {
	//白Ω　ロックオンされている位置（高さ補正可）
	public Vector3 ContactPoint;
	//白Ω　ロックオンのスラマー
	public SlammerComponent TargetSlammer;
	public LockOnComponent(Vector3 pos, SlammerComponent slammer){
		ContactPoint = pos;
		TargetSlammer = slammer;
	}
}

// スラマーステータス管理クラス
public class SlammerStatus
{
	//ステータス種類
	public SlammerStatusTypes StatusType;
	//補正値（%表示）
	public float CorrectionValue;
	//効果継続ターン
	public int EffectiveTurn;
	//スラマーステータス（一部限定列挙）
	public int AttackAttribute;
	//有効回数（2なら2回攻撃のやつに効く等）
	public int CorrectionCount;

	public SlammerStatus(SlammerStatusTypes statusType, float correctionValue, int turn)
	{
		StatusType = statusType;
		CorrectionValue = correctionValue;
		EffectiveTurn = turn;
		// -1 is used when no attack attribute is given.
		AttackAttribute = -1;
		CorrectionCount = 0;
	}
	public SlammerStatus(SlammerStatusTypes statusType, float correctionValue, int turn, int attackAttribute)
	{
		StatusType = statusType;
		CorrectionValue = correctionValue;
		EffectiveTurn = turn;
		AttackAttribute = attackAttribute;
		CorrectionCount = 0;
	}
	public SlammerStatus(SlammerStatusTypes statusType, int count, int turn)
	{
		StatusType = statusType;
		// The count-based form has no percentage correction, only CorrectionCount.
		CorrectionValue = 0;
		EffectiveTurn = turn;
		AttackAttribute = -1;
		CorrectionCount = count;
	}
	
	/// <summary>
	/// ステータス効果有効かどうか
	/// </summary>
	public bool Effective
	{
		// A status with 0 or fewer turns left is not in effect.
		get { return EffectiveTurn > 0; }
	}

	/// <summary>
	/// ターンを経過させて、有効か再判定
	/// </summary>
	/// <returns></returns>
	public bool TurnElapsed()
	{
		// With EffectiveTurn 1, the call drops it to 0 and returns false.
		EffectiveTurn--;
		return Effective;
	}
}

//スラマーエンチャント管理クラス
public class SlammerEnchant {
	//エンチャント種類
	public SlammerEnchantTypes EnchantType;
	//発動確率（スキルレベルによって確率上昇するかも?）
	public float EnchantRatio;
	//継続ターン
	public int Turn;

	public SlammerEnchant(SlammerEnchantTypes enchantType, float ratio, int turn) {
		EnchantType = enchantType;
		EnchantRatio = ratio;
		Turn = turn;
	}

	//発動確率 & 有効ターン更新 (レベル変えた場合等)
	public void UpdateRatio(float ratio, int turn) {
		// A lower or equal ratio leaves both the ratio and the turn count unchanged.
		if (EnchantRatio < ratio) {
			EnchantRatio = ratio;
			Turn = turn;
		}
	}

	//エンチャント判定
	public bool IsEnchant() {
		// Random.value is between 0 and 1, so a ratio of 0.3 triggers about 30% of the time.
		return (UnityEngine.Random.value <= EnchantRatio);
	}
}

public class SlammerCondition {
	//毒状態かどうか
	public bool IsPoison;
	//毒の種類（毒、猛毒）
	public PoisonTypes PoisonType;
	//毒継続ターン
	public int PoisonTurn;
	
	//麻痺状態かどうか
	public bool IsParalysis;
	//麻痺継続ターン
	public int ParalysisTurn;
	
	//気絶状態かどうか
	public bool IsSturn;
	//気絶終了ターン
	public int StunTurn;

	public SlammerCondition() {}

	public bool IsClearCondition() {
		// Clear only when all three flags are off; the turn counters are not checked.
		return (!IsPoison && !IsParalysis && !IsSturn);
	}
}
