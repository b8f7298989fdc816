/*
 * Counts down the turns before an enemy action fires, refilling from the constructor count after
 * each firing.
 */
using UnityEngine;

public class BattleEnemyAction
{
	public EnemyActionTypes ActionType;
	public int RecastCount;
	int maxRecastCount;

	public BattleEnemyAction(EnemyActionTypes actionType, int recastCount)
	{
		RecastCount = recastCount;
		maxRecastCount = recastCount;
		ActionType = actionType;
	}

	public bool IsActionTurnElapsed()
	{
		RecastCount--;
		// Recast 2: the first call leaves 1, the second reaches 0, resets to 2 and returns true.
		if (RecastCount <= 0)
		{
			RecastCount = maxRecastCount;
			return true;
		}
		return false;
	}

	public void AddRecastCount(int count)
	{
		RecastCount += count;
	}
}
