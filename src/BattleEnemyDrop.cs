/*
 * Decides by a random roll whether an enemy drops a unit.
 */
using System;

using UnityEngine;

public class BattleEnemyDrop
{
	public int UnitId;
	public float DropRate;

	public BattleEnemyDrop(int unitId, float dropRate)
	{
		UnitId = unitId;
		DropRate = dropRate;
	}

	public bool IsDrop()
	{
		// Random.value can be exactly 0, so a zero rate needs this guard.
		if (DropRate == 0)
		{
			return false;
		}

		return UnityEngine.Random.value <= DropRate;
	}
}
