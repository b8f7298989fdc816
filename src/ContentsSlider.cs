/*
 * Slides a header panel and a main panel horizontally in opposite directions while fading a
 * CanvasGroup, as Unity coroutines. ContentsSizeFit must run first: it sets both panel widths and
 * records the end positions that both animations read. ActiveAnimation moves both panels from x =
 * 0 to those end positions while raising alpha to 1. DeactiveAnimation moves them from the end
 * positions back to 0 while lowering alpha to 0. Speeds are set so each move takes AnimationFrame
 * frames at 30 fps, scaled by the real time elapsed between steps.
 */
using UnityEngine;
using System.Collections;

public class ContentsSlider : MonoBehaviour
{
		[SerializeField]
		RectTransform headerSlider;
		[SerializeField]
		RectTransform mainSlider;
		[SerializeField]
		CanvasGroup canvasGroup;

		//変更不可
		[HideInInspector]
		public float headerEndPositionX = 0;
		//変更不可
		[HideInInspector]
		public float mainEndPositionX = 0;

		//アニメーションの到着フレーム数が変更できる
		public int AnimationFrame = 5;

		//適応時にサイズを調整
		public void ContentsSizeFit (float width, float height)
		{
				var mainTransform = mainSlider.GetComponent<RectTransform> ();
				var mainSize = mainTransform.sizeDelta;
				mainSize.x = width;
				mainTransform.sizeDelta = mainSize;

				var headerTransform = headerSlider.GetComponent<RectTransform> ();
				var headerSize = headerTransform.sizeDelta;
				headerSize.x = width;
				headerTransform.sizeDelta = headerSize;

				// The panels end on opposite sides of their start by the same distance: the header
				// moves right and the main panel moves left. For example, width 640 gives a header
				// end of 640 and a main end of -640.
				mainEndPositionX = -width;
				headerEndPositionX = width;
		}

		//表示アニメーション
		public IEnumerator ActiveAnimation ()
		{
				//アニメーションフレーム数が0の時は処理を丸める
				if (AnimationFrame == 0) {
						// AnimationFrame is used as a divisor below, so a value of 0 skips the
						// motion and applies the fully shown state at once.
						headerSlider.anchoredPosition = new Vector2 (headerEndPositionX, headerSlider.anchoredPosition.y);
						mainSlider.anchoredPosition = new Vector2 (mainEndPositionX, mainSlider.anchoredPosition.y);
						canvasGroup.alpha = 1;
						yield break; //処理終了
				}

				//ボタン表示位置を移動させておく
				headerSlider.anchoredPosition = new Vector2 (0, headerSlider.anchoredPosition.y); //準備
				mainSlider.anchoredPosition = new Vector2 (0, mainSlider.anchoredPosition.y); //準備

				// This is always 0 because of the reset just above. With width 640 and
				// AnimationFrame 5, the header speed is 640 * 30 / 5 = 3840 units per second,
				// which covers the distance in 1/6 s, or 5 frames at 30 fps.
				float headerStartPosX = headerSlider.anchoredPosition.x;
				float headerMoveXPerSecond = (headerEndPositionX - headerStartPosX) * (30.0f / AnimationFrame);
				float mainStartPosX = mainSlider.anchoredPosition.x;
				float mainMoveXPerSecond = (mainEndPositionX - mainStartPosX) * (30.0f / AnimationFrame);
			
				// The alpha rate uses the same 30 / AnimationFrame factor, so alpha reaches 1 when
				// the slide ends. With AnimationFrame 5 the rate is 6 per second.
				float alpha = 1 * (30.0f / AnimationFrame);

				//処理が始まる時間を取得
				float startTime = Time.time;
				float deltaTime = 0;

				// Only the header is tested, and the main panel finishes at the same moment
				// because both speeds share one duration. If headerEndPositionX is 0
				// (ContentsSizeFit not yet called), the loop is skipped and only the final
				// placement runs.
				while (headerSlider.anchoredPosition.x < headerEndPositionX) {

					
						yield return new WaitForEndOfFrame ();

						// This is the game time since the previous step. Resetting startTime each
						// step makes the movement depend on elapsed time rather than on frame
						// count.
						deltaTime = Time.time - startTime;
						startTime = Time.time;

						canvasGroup.alpha += alpha * deltaTime;
						headerSlider.anchoredPosition = new Vector2 (headerSlider.anchoredPosition.x + headerMoveXPerSecond * deltaTime, 
																	 headerSlider.anchoredPosition.y);
						mainSlider.anchoredPosition = new Vector2 (mainSlider.anchoredPosition.x + mainMoveXPerSecond * deltaTime, 
																   mainSlider.anchoredPosition.y);
				}
				{//止まらなかった時に強制的に止める最後の処理
						// The last step usually passes the target, so both panels and alpha are
						// set to their exact final values.
						headerSlider.anchoredPosition = new Vector2 (headerEndPositionX, headerSlider.anchoredPosition.y);
						mainSlider.anchoredPosition = new Vector2 (mainEndPositionX, mainSlider.anchoredPosition.y);
						canvasGroup.alpha = 1;
				}
		}
		
		//非表示アニメーション
		public IEnumerator DeactiveAnimation ()
		{
				//アニメーションフレーム数が0の時は処理を丸める
				if (AnimationFrame == 0) {
						// This is the mirror of the instant path above: panels at 0 and fully
						// transparent.
						headerSlider.anchoredPosition = new Vector2 (0, headerSlider.anchoredPosition.y);
						mainSlider.anchoredPosition = new Vector2 (0, mainSlider.anchoredPosition.y);
						canvasGroup.alpha = 0;
						yield break; //処理終了
				}

				//ボタン表示位置を移動させておく
				headerSlider.anchoredPosition = new Vector2 (headerEndPositionX, headerSlider.anchoredPosition.y); //準備
				mainSlider.anchoredPosition = new Vector2 (mainEndPositionX, mainSlider.anchoredPosition.y); //準備

				float headerStartPosX = headerSlider.anchoredPosition.x;
				// The start equals the end position, so the speed is the whole distance back to 0
				// over the same duration. Subtracting it moves the header (positive) down to 0 and
				// the main panel (negative) up to 0.
				float headerMoveXPerSecond = (headerStartPosX) * (30.0f / AnimationFrame);
				float mainStartPosX = mainSlider.anchoredPosition.x;
				float mainMoveXPerSecond = (mainStartPosX) * (30.0f / AnimationFrame);
			
				float alpha = 1 * (30.0f / AnimationFrame);

				//処理が始まる時間を取得
				float startTime = Time.time;
				float deltaTime = 0;

				// The loop ends once the header reaches or passes x = 0.
				while (headerSlider.anchoredPosition.x > 0) {

						
						yield return new WaitForEndOfFrame ();

						deltaTime = Time.time - startTime;
						startTime = Time.time;

						canvasGroup.alpha -= alpha * deltaTime;
						headerSlider.anchoredPosition = new Vector2 (headerSlider.anchoredPosition.x - headerMoveXPerSecond * deltaTime, 
												                     headerSlider.anchoredPosition.y);
						mainSlider.anchoredPosition = new Vector2 (mainSlider.anchoredPosition.x - mainMoveXPerSecond * deltaTime, 
												                   mainSlider.anchoredPosition.y);
				}
				{//止まらなかった時に強制的に止める最後の処理
						// The final step can overshoot 0, so this places the panels and alpha
						// exactly.
						headerSlider.anchoredPosition = new Vector2 (0, headerSlider.anchoredPosition.y);
						mainSlider.anchoredPosition = new Vector2 (0, mainSlider.anchoredPosition.y);
						canvasGroup.alpha = 0;
				}
		}
}
