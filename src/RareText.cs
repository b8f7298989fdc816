using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// レア度の表示 (星の数)
/// </summary>
public class RareText : MonoBehaviour
{
	[SerializeField]
	private Text rareText;

	/// <summary>
	/// レア度
	/// </summary>
	public int Rare
	{
		set {
			rareText.text = new string('★', Mathf.Max(0, value));
		}
	}
}
