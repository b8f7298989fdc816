/*
 * Shows an enemy's HP and five recast counts on UI texts, scaled by the given size. Init sets the
 * HP, scale and all five recasts; FinishAttack later redraws a single recast. Attack only records
 * which recast is attacking, without changing any text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 敵情報表示 (HP と 5 つのリキャスト)
/// </summary>
public class BattleEnemyInfo : MonoBehaviour
{
	[SerializeField]
	private Text HpText;
	[SerializeField]
	private Text[] RecastTexts = new Text[0];

	/// <summary>
	/// Slot i holds recast number i + 1; a null slot shows as empty text.
	/// </summary>
	private int?[] recasts = new int?[5];
	private int attackingRecastNo = -1;

	/// <summary>
	/// 攻撃中のリキャスト番号 (なければ -1)
	/// </summary>
	public int AttackingRecastNo { get { return attackingRecastNo; } }

	public void Init(int hp, int? recast1, int? recast2, int? recast3, int? recast4, int? recast5, float size)
	{
		HpText.text = hp.ToString();
		transform.localScale = Vector3.one * size;
		SetRecast(recast1, recast2, recast3, recast4, recast5);
	}

	/// <summary>
	/// recastNo (1〜5) の攻撃を始める
	/// </summary>
	public void Attack(int recastNo)
	{
		attackingRecastNo = recastNo;
	}

	/// <summary>
	/// recastNo の攻撃を終えて残りターンを表示し直す
	/// </summary>
	public void FinishAttack(int recastNo, int? count)
	{
		attackingRecastNo = -1;
		// Numbers outside 1 to 5 still clear the attacking number but leave every slot unchanged.
		if (recastNo >= 1 && recastNo <= recasts.Length) {
			recasts[recastNo - 1] = count;
			UpdateRecastText(recastNo - 1);
		}
	}

	public void SetRecast(int? recast1, int? recast2, int? recast3, int? recast4, int? recast5)
	{
		recasts[0] = recast1;
		recasts[1] = recast2;
		recasts[2] = recast3;
		recasts[3] = recast4;
		recasts[4] = recast5;
		for (int i = 0; i < recasts.Length; i++) {
			UpdateRecastText(i);
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}

	public void DestroyInfo()
	{
		Destroy(gameObject);
	}

	private void UpdateRecastText(int index)
	{
		// RecastTexts may have fewer than five entries or null ones; those slots are skipped
		// without error.
		if (index < RecastTexts.Length && RecastTexts[index] != null) {
			RecastTexts[index].text = recasts[index].HasValue ? recasts[index].Value.ToString() : "";
		}
	}
}
