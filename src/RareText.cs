// The game's rarity label RareText (missing from the first commit), written from its callers: a unit's rarity shown as stars on the home.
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
