/*
 * Shows a floating damage number whose font follows the attacker's attribute and whose animation
 * follows the hit type. Bonus hits grow, Strong hits shrink and then shake or sink, and normal
 * hits pop in from zero. After a successful setup the text fades and the object is destroyed.
 * iTween drives every tween and calls the private callbacks by their names.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleDamageBmpText : MonoBehaviour {
	[SerializeField]
	private Text damageText;
	[SerializeField]
	private Transform textTransform;

	[SerializeField]
	private Vector3 normalFontScale = new Vector3(0.5f, 0.5f, 0.5f);
	[SerializeField]
	private float badFontScale = 0.8f;
	[SerializeField]
	private float bonusFontScale = 2.3f;

	public void SetText(AttackDamageInfo damageInfo) {
		// If any of these is missing, nothing is shown and Disappear is never scheduled, so the
		// object is not destroyed here.
		if (damageInfo == null || damageText == null || textTransform == null) {
			return;
		}

		// テキスト設定
		damageText.text = damageInfo.Damage.ToString();
		// フォント設定
		damageText.font = Singleton<NLParticleManager>.Instance.GetBmpFont(damageInfo.AttackerAttribute);

		// スケール
		textTransform.localScale = normalFontScale;
		if (damageInfo.IsBonusAttack){	// ボーナスアタック
			// The target scale is normal times bonus, and also times badFontScale for Strong hits:
			// 0.5 × 2.3 × 0.8 = 0.92 per axis, or 1.15 otherwise.
			iTween.ScaleTo(gameObject, 
				iTween.Hash("scale", normalFontScale * bonusFontScale * ((damageInfo.DamageAttributeType == DamageAttributeTypes.Strong) ? badFontScale : 1.0f),
					"time", 0.2f , 
					"easeType", iTween.EaseType.easeOutBack));
			if (damageInfo.DamageAttributeType == DamageAttributeTypes.Strong) {
				BadDisappear ();
			}
		} else {
			if (damageInfo.DamageAttributeType == DamageAttributeTypes.Strong) {
				// A Strong non-bonus hit is shrunk on the root transform, then shaken ±0.01 on x
				// over 0.05s through Vibration.
				transform.localScale = normalFontScale * badFontScale;
				iTween.ValueTo(gameObject,
					iTween.Hash("from", new Vector3(transform.position.x - 0.01f, transform.position.y, transform.position.z),
						"to", new Vector3(transform.position.x + 0.01f, transform.position.y, transform.position.z),
						"time", 0.05f,
						"onupdate", "Vibration",
						"easeType", iTween.EaseType.easeInOutElastic));
			} else {
				// A normal hit scales textTransform up from zero to the normal scale over 0.1s
				// through SetScale.
				iTween.ValueTo(gameObject,
					iTween.Hash("from", Vector3.zero,
						"to", normalFontScale,
						"time", 0.1f,
						"onupdate", "SetScale",
						"easeType", iTween.EaseType.easeOutBack));
			}
		}
		Disappear ();
	}

	private void TextDestroy (){
		Destroy(gameObject);
	}

	private void Disappear (){
		// The fade starts after 0.4s and lasts 0.2s, so the object is destroyed about 0.6s after
		// SetText.
		iTween.ValueTo(gameObject,
			iTween.Hash("from", 1.0f,
				"to", 0.0f,
				"delay", 0.4f,
				"time", 0.2f,
				"onupdate", "SetAlpha",
				"oncomplete", "TextDestroy",
				"oncompletetarget", gameObject));
	}

	private void BadDisappear(){
		// Drops the text 0.2 units, starting 0.3s in and taking 0.3s.
		iTween.MoveTo(gameObject, 
			iTween.Hash("position", new Vector3(transform.position.x, transform.position.y - 0.2f, transform.position.z),
				"delay" , 0.3f,
				"time", 0.3f )); 
	}

	private void SetAlpha (float alpha){
		this.damageText.color = new Color (this.damageText.color.r, this.damageText.color.g, this.damageText.color.b, alpha);
	}

	private void SetScale(Vector3 scale){
		textTransform.localScale = scale;
	}

	private void Vibration (Vector3 pos){
		textTransform.position = pos;
	}
}
