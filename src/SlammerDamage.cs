using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スラマーのダメージ表示
/// Adds up the hits a slammer takes and shows the total for a while after the latest hit.
/// </summary>
public class SlammerDamage : MonoBehaviour
{
	[SerializeField]
	private Text DamageText;

	private int totalDamage;
	private float hideTime;

	/// <summary>
	/// 表示中の合計ダメージ
	/// </summary>
	public int TotalDamage { get { return totalDamage; } }

	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}

	/// <summary>
	/// ダメージを加算して time 秒表示する
	/// </summary>
	public void AddDamage(int damage, float time)
	{
		totalDamage += damage;
		DamageText.text = totalDamage.ToString();
		DamageText.gameObject.SetActive(true);
		hideTime = Time.time + time;
	}

	/// <summary>
	/// 合計をリセットして隠す
	/// </summary>
	public void ResetDamage()
	{
		totalDamage = 0;
		DamageText.text = "";
		DamageText.gameObject.SetActive(false);
	}

	public void DestroyDamage()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		if (DamageText.gameObject.activeSelf && Time.time >= hideTime) {
			DamageText.gameObject.SetActive(false);
		}
	}
}
