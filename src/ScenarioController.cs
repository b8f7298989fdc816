/*
 * Plays dialogue scenes in the scenario panel. SetupScenario loads the sprite for each performer
 * into characterDictionary and opens the panel. StartScenarioEvent then slides in each scene's
 * portraits and shows its lines one at a time, lighting the speaker. The flags messageSkip,
 * isMessageSkip and isSkip link the tap handlers MessageSkipTapped and ScenarioSkipButtonTapped to
 * the waiting coroutine. EndScenarioEvent hides the view, resets the portraits and closes the
 * panel. Performers whose sprites were not loaded by SetupScenario have no portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class ScenarioController : MonoBehaviour
{
	//使用Prm
	[SerializeField]
	private GameObject scenarioPanel;
	[SerializeField]
	private GameObject viewPanel;
	[SerializeField]
	private Image leftImage;
	[SerializeField]
	private Image rightImage;
	[SerializeField]
	private RectTransform leftImageRectTransform;
	[SerializeField]
	private RectTransform rightImageRectTransform;
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text serifText;
	[SerializeField]
	private GameObject cursorObject;
	[SerializeField]
	private GameObject skipButton;
	[SerializeField]
	private CanvasGroup canvasGroup;

	/// <summary>
	/// Set by a tap to end the wait on the current line.
	/// </summary>
	private bool messageSkip;
	/// <summary>
	/// True only while a line is waiting, so taps before the cursor appears are ignored.
	/// </summary>
	private bool isMessageSkip;
	//スキップ用のフラグ
	private bool isSkip;
	//画像取得用ディクショナリ
	private Dictionary<int, Sprite> characterDictionary = new Dictionary<int, Sprite>();

	//話していないキャラクターの色
	private Color deactiveColor = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
	//キャラ画像終了時X軸位置
	private float rightEndPositionX = -96;
	/// <summary>
	/// ActiveAnimation slides the left image from -320 to 66 and the right image from 320 to -96.
	/// </summary>
	private float leftEndPositionX = 66;

	#region Method

	/// <summary>
	/// シナリオのセットアップを行う
	/// </summary>
	public IEnumerator SetupScenario(List<ScenarioSceneData> sceneList, bool animation)
	{
		//用意しているがないので空にしておく
		characterDictionary.Clear();

		//使用するキャラ画像を取得する
		if (sceneList != null)
		{
			// Collects each performer ID once across all scenes, so a sprite is loaded once even
			// if the performer is in several scenes.
			List<int> performerIds = sceneList
				.SelectMany(x => x.PerformerList.Select(p => p.PerformerId))
				.Distinct()
				.ToList();

			foreach (int performerId in performerIds)
			{
				// ID 0 gets no sprite, so that slot's image stays hidden.
				if(performerId == 0)
				{
				}	
				else if (!characterDictionary.ContainsKey (performerId)) {
					var performerRequest = Singleton<NLResourceManager>.Instance.GetPerformerImage (performerId);
					yield return StartCoroutine (performerRequest);

					// Current holds the load response after the coroutine ends; a failed load
					// leaves the ID out of the dictionary.
					ResourceLoadResponse response = performerRequest.Current as ResourceLoadResponse;
					if (response != null && response.LoadCompleted) {
						characterDictionary [performerId] = response.LoadImage;
					}
				}
			}
		}

		//シナリオWindow表示
		if (animation) {
			// The animated path opens the panel by growing its Y scale; the other path shows it at
			// once.
			yield return StartCoroutine (StartAnimation ());
		} else {
			scenarioPanel.SetActive (true);
		}
	}

	/// <summary>
	/// シナリオを再生する
	/// Each scene slides in its performers (the first on the left, the second on the right) and plays its lines in turn,
	/// the speaker lit and the other darkened; each line waits for MessageSkipTapped unless the scenario is skipped.
	/// </summary>
	public IEnumerator StartScenarioEvent(List<ScenarioSceneData> sceneList)
	{
		// The skip flag is cleared at the start of each run, so a skip from an earlier scenario
		// does not carry over.
		isSkip = false;
		skipButton.SetActive(true);
		viewPanel.SetActive(true);
		// A null scene list plays nothing and only toggles the buttons.
		foreach (ScenarioSceneData scene in sceneList ?? new List<ScenarioSceneData>())
		{
			if (isSkip) break;
			List<ScenarioPerformerData> performers = scene.PerformerList ?? new List<ScenarioPerformerData>();
			Image[] images = { leftImage, rightImage };
			for (int i = 0; i < images.Length; i++)
			{
				Sprite sprite = null;
				// The first performer goes on the left image and the second on the right; any
				// later performers are not shown, and an image with no loaded sprite is disabled.
				bool shown = i < performers.Count && characterDictionary.TryGetValue(performers[i].PerformerId, out sprite);
				images[i].sprite = sprite;
				images[i].enabled = shown;
			}
			yield return StartCoroutine(ActiveAnimation());
			foreach (Serif serif in scene.SerifList ?? new List<Serif>())
			{
				if (isSkip) break;
				// If the line's speaker is not in this scene, speaker is -1, the name is blank and
				// both images are dimmed.
				int speaker = performers.FindIndex(p => p.PerformerId == serif.PerformerId);
				nameText.text = speaker >= 0 ? performers[speaker].PerformerName : string.Empty;
				for (int i = 0; i < images.Length; i++)
				{
					// With speaker 1, the right image is white and the left is dimmed to about 31%
					// grey.
					images[i].color = (i == speaker) ? Color.white : deactiveColor;
				}
				yield return StartCoroutine(WaitMessage(serif.SerifText));
			}
		}
		cursorObject.SetActive(false);
		skipButton.SetActive(false);
	}

	//スキップ用
	private IEnumerator WaitMessage(string message)
	{
		// The message is used as a format string, with the player's nickname as {0}.
		serifText.text = string.Format(message, Singleton<DataManager>.Instance.NickName);
		// For half a second after a line appears, taps have no effect, until the cursor shows.
		yield return new WaitForSeconds(0.5f);
		cursorObject.SetActive(true);
		isMessageSkip = true;
		messageSkip = false;
		// Checks once per frame until a message tap or a scenario skip ends the wait.
		while (!messageSkip && !isSkip)
		{
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// シナリオを会話して、キャラクタの照らすをなくす
	/// </summary>
	/// <param name="animation">アニメーションの選択</param>
	public IEnumerator EndScenarioEvent(bool animation) 
	{
		// Clears the text and portraits before the closing animation, so the panel closes empty.
		viewPanel.SetActive(false);
		serifText.text = string.Empty;
		ResetImage();

		//シナリオ終了アニメーション
		if (animation) 
		{
			yield return StartCoroutine(EndAnimation());
		} 
		else 
		{
			scenarioPanel.SetActive(false);
		}
	}

	private void ResetImage()
	{
		//画像の位置を戻す
		RectTransformExtensions.SetAnchoredPositionX(rightImageRectTransform, 320);
		RectTransformExtensions.SetAnchoredPositionX(leftImageRectTransform, -320);
		leftImage.sprite = null;
		rightImage.sprite = null;

		//画像の色を白に戻す処理
		leftImage.color = Color.white;
		rightImage.color = Color.white;
		//非アクティブ
		leftImage.enabled = false;
		rightImage.enabled = false;
	}
	#endregion


	#region MessageSkip

	public void MessageSkipTapped()
	{
		// Taps outside a line wait do nothing.
		if (!isMessageSkip)
		{
			return;
		}
		isMessageSkip = false;
		cursorObject.SetActive(false);
		messageSkip = true;
	}

	public void ScenarioSkipButtonTapped()
	{
		// Only sets the flag; the running loops see it on their next check and stop.
		skipButton.SetActive(false);
		//スキップ用のフラグを立てる
		isSkip = true;
	}
	#endregion // MessageSkip

	private IEnumerator ActiveAnimation()
	{
		float animationFrame = 12;

		RectTransformExtensions.SetAnchoredPositionX(rightImageRectTransform, 320);
		RectTransformExtensions.SetAnchoredPositionX(leftImageRectTransform, -320);

		//ヘッダーの移動処理
		float headerStartPosX = leftImageRectTransform.anchoredPosition.x;
		// The speed is set so the slide takes 12/30 = 0.4 s: the left image moves (66 − (−320)) ×
		// 2.5 = 965 units/s and the right image −1040 units/s.
		float headerMoveXPerSecond = (leftEndPositionX - headerStartPosX) * (30 / animationFrame);

		//メインの移動処理
		float mainStartPosX = rightImageRectTransform.anchoredPosition.x;
		float mainMoveXPerSecond = (rightEndPositionX - mainStartPosX) * (30 / animationFrame);

		//経過時間
		float startTime = Time.time;
		float deltaTime = 0;
		//移動終了まで行う
		while (rightImageRectTransform.anchoredPosition.x > rightEndPositionX)
		{
			yield return new WaitForEndOfFrame();
			
			deltaTime = Time.time - startTime;
			startTime = Time.time;
			//ヘッダー移動
			RectTransformExtensions.SetAnchoredPositionX(leftImageRectTransform, leftImageRectTransform.anchoredPosition.x + headerMoveXPerSecond * deltaTime);
			//メイン移動
			RectTransformExtensions.SetAnchoredPositionX(rightImageRectTransform, rightImageRectTransform.anchoredPosition.x + mainMoveXPerSecond * deltaTime);
		}
		// The loop stops once the right image passes -96, so both images are snapped to their
		// exact end positions.
		RectTransformExtensions.SetAnchoredPositionX(leftImageRectTransform, leftEndPositionX);
		RectTransformExtensions.SetAnchoredPositionX(rightImageRectTransform, rightEndPositionX);
	}

	/// <summary>
	/// 開始時アニメーション
	/// </summary>
	/// <returns>The animation.</returns>
	private IEnumerator StartAnimation()
	{
		//1秒で上るスケール数
		float scalePerSecond = 2.5f;

		//経過時間
		float startTime = Time.time;
		float deltaTime = 0;
		//増やすスケール
		float addScale = 0;

		Vector3 scale = new Vector3(1, 0, 1);
		scenarioPanel.transform.localScale = scale;
		scenarioPanel.SetActive(true);
		while (scenarioPanel.transform.localScale.y < 1)
		{
			//1F待機
			yield return new WaitForEndOfFrame();

			deltaTime = Time.time - startTime;
			startTime = Time.time;
			addScale = scalePerSecond * deltaTime;

			scale.y += addScale;
			scenarioPanel.transform.localScale = scale;
		}
		// The last step can go past 1, so the scale is set to exactly one at the end.
		scenarioPanel.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 終了アニメーション
	/// </summary>
	/// <returns>The animation.</returns>
	private IEnumerator EndAnimation()
	{
		//1秒で上るスケール数
		float scalePerSecond = 2.5f;

		//経過時間
		float startTime = Time.time;
		float deltaTime = 0;
		//増やすスケール
		float addScale = 0;

		Vector3 scale = Vector3.one;
		scenarioPanel.transform.localScale = scale;
		while (scenarioPanel.transform.localScale.y > 0)
		{
			//1F待機
			yield return new WaitForEndOfFrame();

			deltaTime = Time.time - startTime;
			startTime = Time.time;
			addScale = scalePerSecond * deltaTime;

			scale.y -= addScale;
			//低すぎた場合は0に設定しておく
			if (scale.y < 0)
			{
				// At 2.5 per second the panel closes in about 0.4 s, and Y is clamped at 0 so the
				// loop ends there.
				scale.y = 0;
			}
			scenarioPanel.transform.localScale = scale;
		}
		scenarioPanel.transform.localScale = new Vector3(1, 0, 1);
		// The scale stays at Y 0 when the panel is deactivated.
		scenarioPanel.SetActive(false);
	}
}
