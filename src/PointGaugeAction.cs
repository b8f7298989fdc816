/*
 * Holds one gauge-point action: the acting player, the action type, points, the reverse count and
 * a sequence number. Two static comparisons order lists of these actions, first by player number
 * and then by action type, with ties broken by Sequence.
 */
using UnityEngine;
using System;

public class PointGaugeAction {
	//行動キャラクタ
	protected SlammerPlayer attacker;
	//アクション種類
	protected PointGaugeActionTypes actionType;
	//ポイント
	protected int gaugePoint;
	//スロット効果による連続攻撃用 シーケンス
	protected int sequence;
	//テンションボーナスの為に増えたスラマー数
	protected int reverseCount;

	/// <summary>
	/// The reverse count comes before the sequence in the argument order.
	/// </summary>
	public PointGaugeAction(SlammerPlayer player, PointGaugeActionTypes type, int point, int reverse, int seq){
		attacker = player;
		actionType = type;
		gaugePoint = point;
		reverseCount = reverse;
		sequence = seq;
	}

	#region Property
	public SlammerPlayer Attacker{
		get{return attacker;}
	}
	public PointGaugeActionTypes ActionType{
		get{return actionType;}
	}
	public int GaugePoint{
		get{return gaugePoint;}
	}
	public int Sequence{
		get{return sequence;}
	}
	public int ReverseCount{
		get{return reverseCount;}
	}
	#endregion

	//プレイヤー番号とシーケンスでソート
	public static int CompareByPlayerNo(PointGaugeAction x, PointGaugeAction y){
		// Two nulls compare equal. When x is null or has no attacker, -1 puts it first. Otherwise
		// players are ordered by number, and the same player's actions by Sequence, so player 1
		// seq 2 comes before player 2 seq 0.
		if (x == null && y == null) {
			return 0;
		} else if (x == null || x.attacker == null) {
			return -1;
		} else if (y == null || y.attacker == null) {
			return 1;
		} else {
			int result = x.attacker.PlayerNo.CompareTo(y.attacker.PlayerNo);
			if(result == 0){
				result = x.Sequence.CompareTo(y.Sequence);
			}
			return result;
		}
	}

	//アクションタイプとシーケンスでソート（全体攻撃を優先的に反映させる）
	public static int CompareByAttackSequence(PointGaugeAction x, PointGaugeAction y){
		if (x == null && y == null) {
			return 0;
		} else if (x == null || x.ActionType == PointGaugeActionTypes.None) {
			return -1;
		} else if (y == null || y.ActionType == PointGaugeActionTypes.None) {
			return 1;
		} else {
			// Types are compared by their enum values; within one type, the lower Sequence comes
			// first.
			int result = x.ActionType.CompareTo(y.ActionType);
			if(result == 0){
				result = x.Sequence.CompareTo(y.Sequence);
			}
			return result;
		}
	}
}
