/*
 * Plays an evolution sequence on one UI Image. The base unit shakes inside an aura and a light
 * burst appears; the image then switches to the evolved sprite and drops into place with a second
 * aura and, for rarity 3 and above, a rarity logo. Show prepares and activates the panel with the
 * pre-evolution sprite, StartAnimation runs the timed sequence as a coroutine, and Hide clears the
 * sprite and deactivates the panel. Effects are instantiated from template objects, and logos are
 * parented to this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EvolutionEffectController : MonoBehaviour
{
		[SerializeField]
		Canvas particleCanvas;
		[SerializeField]
		Canvas frontParticleCanvas;
		
		[SerializeField]
		GameObject lightEffect;
		
		[SerializeField]
		GameObject aura1Effect;
		[SerializeField]
		GameObject aura2Effect;
		
		[SerializeField]
		Image baseUnit;
		
		[SerializeField]
		GameObject rareLogo;
		
		[SerializeField]
		GameObject superRareLogo;
		
		[SerializeField]
		GameObject ultraRareLogo;

		public void Show (Sprite baseUnitImage, SlammerEvolutionArgument arg)
		{
				//UIをリセットしておく
				UIReset ();
				baseUnit.sprite = baseUnitImage;

				gameObject.SetActive (true);
		}

		/// <summary>
		/// Centres and hides the unit image. StartAnimation enables the image again when each phase
		/// needs it visible.
		/// </summary>
		void UIReset ()
		{
				baseUnit.transform.localPosition = Vector3.zero;
				baseUnit.enabled = false;
		}

		public void Hide ()
		{
				baseUnit.sprite = null;

				gameObject.SetActive (false);
		}

		public IEnumerator StartAnimation (Sprite evolutionUnitImage, int rare)
		{

				//UIをリセットしておく
				UIReset ();

				//進化前にオーラを発生させておく
				GameObject aura1 = GenerateAura1Particle ();

				yield return new WaitForEndOfFrame ();	

				baseUnit.enabled = true;
				// Runs 21 steps 0.1 s apart, about 2.1 s in total. PingPong(i, 10) rises from 0 to
				// 10 and back over i = 0..20, so y = (5 - p) * 5 goes 25, 0 (i = 5), -25 (i = 10)
				// and back to 25 (i = 20). The light appears after the 14th wait, about 1.4 s in.
				for (int i = 0; i < 21; i++) {
						//上下に震わせる
						baseUnit.transform.SetLocalPositionY ((5 - Mathf.PingPong (i, 10)) * 5);
						yield return new WaitForSeconds (0.1f);
						if (i == 13) {
								//光のパーティクルを出現させる
								GenerateLightParticle ();
						}
				}

				//オーラを削除する
				if (aura1 != null) {
						Destroy (aura1);
				}

				//Baseのユニットを非表示、かつ消しておく
				baseUnit.enabled = false;
				// The unit is raised 200 units while hidden so the evolved sprite can fall into
				// place.
				baseUnit.transform.SetLocalPositionY (200);
				baseUnit.sprite = evolutionUnitImage;
				//オーラを生成する
				GameObject aura2 = GenerateAura2Particle ();
				yield return new WaitForSeconds (0.5f);
		
				//レアリティロゴを生成する
				GameObject logo = GenerateLogo (rare);
	
				baseUnit.enabled = true;
				// Twenty 10-unit steps every 0.05 s bring y from 200 to 0 in about 1 s. The line
				// after the loop then sets the exact origin, including x and z.
				for (int j = 0; j < 20; j++) {
						//落下させる
						yield return new WaitForSeconds (0.05f);
						baseUnit.transform.SetLocalPositionY (baseUnit.transform.localPosition.y - 10);
				}
				baseUnit.transform.localPosition = Vector3.zero;

				// Rarity above 3 holds the result for 2.5 s instead of 1.5 s before the logo and
				// aura are removed.
				if (rare > 3) {
						yield return new WaitForSeconds (2.5f);
				} else {
						yield return new WaitForSeconds (1.5f);
				}
				
				//ロゴを削除する
				if (logo != null) {
						Destroy (logo);
				}
				//オーラを削除する
				if (aura2 != null) {
						Destroy (aura2);
				}
		}

		GameObject GenerateLightParticle ()
		{
				//光エフェクトを作る
				GameObject particle = Instantiate (lightEffect);
				// SetParent keeps the world transform, so scale and local position are then
				// overwritten from the template's own local values.
				particle.transform.SetParent (frontParticleCanvas.transform);
				//拡大率は1倍にしておく
				particle.transform.localScale = Vector3.one;
				//座標を調整
				particle.transform.localPosition = lightEffect.transform.localPosition;
		
				return particle;
		}

		GameObject GenerateAura1Particle ()
		{
				//進化前のオーラエフェクトを作る
				GameObject particle = Instantiate (aura1Effect);
				// The auras go on particleCanvas, while the light goes on frontParticleCanvas.
				particle.transform.SetParent (particleCanvas.transform);
				//拡大率は1倍にしておく
				particle.transform.localScale = Vector3.one;
				//座標を調整
				particle.transform.localPosition = aura1Effect.transform.localPosition;
		
				return particle;
		}

		GameObject GenerateAura2Particle ()
		{
				//進化後のオーラエフェクトを作る
				GameObject particle = Instantiate (aura2Effect);
				particle.transform.SetParent (particleCanvas.transform);
				//拡大率は1倍にしておく
				particle.transform.localScale = Vector3.one;
				//座標を調整
				particle.transform.localPosition = aura2Effect.transform.localPosition;
		
				return particle;
		}

		GameObject GenerateLogo (int rarity)
		{
				GameObject logo = null;
				// Rarity above 4 gives the ultra-rare logo, 4 gives super-rare and 3 gives rare.
				// Any lower value returns null, which StartAnimation's null check before Destroy
				// allows for.
				if (rarity > 4) {
						logo = GenerateUltraRareLogo ();
				} else if (rarity == 4) {
						logo = GenerateSuperRareLogo ();
				} else if (rarity == 3) {
						logo = GenerateRareLogo ();
				} 
		
				return logo;
		}

		GameObject GenerateRareLogo ()
		{
				GameObject logo = Instantiate (rareLogo);
				logo.transform.SetParent (transform);
				logo.transform.localScale = Vector3.one;
		
				//画像の大きさを取得して、その半分の大きさ
				var rect = logo.GetComponent<RectTransform> ();
				// The logo sits above the unit at the top of the unit's rect plus half the logo's
				// height. For example, yMax 150 and a logo height of 80 give y = 190. The value
				// 100 is used only when the logo has no RectTransform.
				float yPos = 100;
				if (rect != null) {
						yPos = rect.sizeDelta.y / 2;
				}
				logo.transform.localPosition = new Vector3 (0, baseUnit.rectTransform.rect.yMax + yPos, 0);

				return logo;
		}

		GameObject GenerateSuperRareLogo ()
		{
				GameObject logo = Instantiate (superRareLogo);
				logo.transform.SetParent (transform);
				logo.transform.localScale = Vector3.one;

				//画像の大きさを取得して、その半分の大きさ
				var rect = logo.GetComponent<RectTransform> ();
				float yPos = 100;
				if (rect != null) {
						yPos = rect.sizeDelta.y / 2;
				}
				logo.transform.localPosition = new Vector3 (0, baseUnit.rectTransform.rect.yMax + yPos, 0);

				return logo;
		}

		GameObject GenerateUltraRareLogo ()
		{
				GameObject logo = Instantiate (ultraRareLogo);
				logo.transform.SetParent (transform);
				logo.transform.localScale = Vector3.one;

				//画像の大きさを取得して、その半分の大きさ
				var rect = logo.GetComponent<RectTransform> ();
				float yPos = 100;
				if (rect != null) {
						yPos = rect.sizeDelta.y / 2;
				}
				logo.transform.localPosition = new Vector3 (0, baseUnit.rectTransform.rect.yMax + yPos, 0);

				return logo;
		}
}
