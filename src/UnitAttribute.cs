/*
 * Integer codes for four unit attributes and two values that mean no attribute. IsAttribute
 * accepts only the four.
 */
using UnityEngine;

/// <summary>
/// 属性定義
/// </summary>
public static class UnitAttribute
{
	public const int Undefined = -99;	// 属性無し（Undefined）
	public const int None = -1;			// 属性無し

	public const int GENBU = 0;			// 玄武属性
	public const int BYAKKO = 1;		// 白虎属性
	public const int SEIRYU = 2;		// 青龍属性
	public const int SUZAKU = 3;		// 朱雀属性

	public static bool IsAttribute(int attribute)
	{
		return attribute == GENBU || attribute == BYAKKO || attribute == SEIRYU || attribute == SUZAKU;
	}

	public static int GetRandomAttribute()
	{
		// Integer Random.Range excludes its upper bound, hence SUZAKU + 1, which gives 0 to 3.
		return Random.Range(GENBU, SUZAKU + 1);
	}
}
