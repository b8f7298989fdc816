/// <summary>
/// Names two per-player counters, ChangeHealSlammer as 0 and SkillCountDown as 1.
/// </summary>
public enum PlayerSpecialCounterTypes
{
	ChangeHealSlammer, // 回復スラマー召喚しないカウント
	SkillCountDown,    // スキルカウントダウンカウント
}
