/*
 * Shows a combo count by swapping in the number sprite for it, hides the image when no sprite is
 * found, and destroys itself when the effect finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleComboWordEffect : MonoBehaviour
{
	[SerializeField]
	private Image numberImage;

	public void SetNumber (int combo)
	{
		numberImage.sprite = Singleton<NLResourceManager>.Instance.GetComboNumber (combo);
		numberImage.enabled = (numberImage.sprite != null);
	}

	/// <summary>
	/// エフェクトの終了時を通知する.
	/// </summary>
	public void FinishEffect ()
	{
		Destroy (gameObject);
	}

}
