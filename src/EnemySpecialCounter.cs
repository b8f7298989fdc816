/*
 * Tracks the remaining turns of an enemy special counter.
 */
using UnityEngine;

public class EnemySpecialCounter
{
	public EnemySpecialCounterTypes CounterType;
	public int EffectiveTurn;
	
	public EnemySpecialCounter(EnemySpecialCounterTypes type, int turn)
	{
		CounterType = type;
		EffectiveTurn = turn;
	}

	public bool Effective
	{
		get
		{
			return EffectiveTurn > 0;
		}
	}

	/// <summary>
	/// A counter on turn 1 drops to 0 and returns false.
	/// </summary>
	public bool TurnElapsed()
	{
		EffectiveTurn--;
		return Effective;
	}
}
