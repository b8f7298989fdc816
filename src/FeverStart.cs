/*
 * Runs the fever-mode UI: a circular gauge and a countdown text over a background object. Callers
 * move the state along: StartFever sets START, EndFeverReady sets WAIT, StartCountDown sets
 * COUNTDOWN, EndFeverCountDown sets READY, StartFeverTime sets PLAY and FinishFeverTime sets
 * FINISH. Update acts only in PLAY. There it drains the gauge over FEVER_TIME seconds, starts the
 * flashing animation once below FEVER_FLASHING_TIME, and switches to TIMEUP once the time runs
 * below zero. AddFeverSlammer fills the same gauge by count against a maximum.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FeverStart : MonoBehaviour
{
	private const float FEVER_TIME = 5.0f;
	private const float FEVER_FLASHING_TIME = 3.0f;

	private Animator animator;

	[SerializeField]
	private GameObject backgroundObject;

	private GameObject timeGaugeObject;
	private Image timeGaugeImage;

	private GameObject timeTextObject;
	private Text timeText;

	private bool isStart;

	private int appearSlammerNum;
	/// <summary>
	/// This is the denominator for the AddFeverSlammer gauge; StartFever overwrites the default.
	/// </summary>
	private int maxAppearSlammerNum = 100;

	// 終了時間
	private float endCountDownTime;

	//　点滅アニメーション
	private bool isFlashing;
	private bool isFlashingPlaying;
    public bool IsFlashingPlaying { get { return isFlashingPlaying; } }

	public enum FEVER_STATE
	{
		START,
		WAIT,
		COUNTDOWN,
		READY,
		PLAY,
		TIMEUP,
		FINISH,
	}
	
	Hashtable flashingHash;

	Hashtable fastFlashingHash;


	protected FEVER_STATE state;
	public FEVER_STATE State { get { return state; } }


	void Awake()
	{
		animator = GetComponent<Animator>();
		timeGaugeObject = transform.FindChild("TimeCircleGauge").gameObject;
		timeGaugeImage = timeGaugeObject.GetComponent<Image>();
		timeTextObject = timeGaugeObject.transform.FindChild("Time").gameObject;
		timeText = timeTextObject.GetComponent<Text>();
		// 点滅アニメーション終了
		isFlashingPlaying = false;
	}

	void Update()
	{
		if(isStart)
		{
			if (state == FEVER_STATE.PLAY)
			{
				// Example: 1.5 seconds after StartFeverTime, timer is 3.5 and the fill is 0.7.
				// Once the timer drops under 3, flashing starts.
				float timer = FEVER_TIME - (Time.time - endCountDownTime);
				SetTimeCircleImageFillAmmount( timer / FEVER_TIME );
				SetTime(timer);

				// isFlashing makes Play run once per fever; Init resets it for the next fever.
				if(!isFlashing && timer<FEVER_FLASHING_TIME){
					isFlashing = true;
					isFlashingPlaying = true;
					animator.Play ("flashingBG");
				}

				// After TIMEUP, Update stops refreshing because the state is no longer PLAY, even
				// though isStart stays true until FinishFeverTime.
				if (timer < 0.0f)
				{
					state = FEVER_STATE.TIMEUP;
				}
			}
		}
	}

	private void Init()
	{
		timeText.text = FEVER_TIME.ToString("0.00");
		isFlashing = false;
		timeGaugeImage.fillAmount = 0.0f;
		appearSlammerNum = 0;
	}

	// すらむカウント開始
	public void StartFever(int maxCount)
	{
		Init ();
		backgroundObject.SetActive (true);
		maxAppearSlammerNum = maxCount;
		state = FEVER_STATE.START;
		animator.Play("feverStart");
	}

	// スロット完了後カウントダウン開始
	public void StartCountDown()
	{
		state = FEVER_STATE.COUNTDOWN;
		animator.SetTrigger("isStartOK");
	}

	// カウントダウン完了後カウント開始
	public void StartFeverTime()
	{
		isStart = true;
		// This is the time base that Update subtracts to compute the remaining seconds.
		endCountDownTime = Time.time;
		state = FEVER_STATE.PLAY;
	}

	//　追加・撃破時間内の処理終了後による終了処理
	public void FinishFeverTime()
	{
		isStart = false;
		animator.SetTrigger ("isTimeUp");
		state = FEVER_STATE.FINISH;
		backgroundObject.SetActive(false);
	}

	public void AddFeverSlammer(int num)
	{
		appearSlammerNum += num;
		float gauge = (float)appearSlammerNum / (float)maxAppearSlammerNum;
		SetTimeCircleImageFillAmmount(gauge);
	}

	public void SetTimeCircleImageFillAmmount(float fillAmount)
	{
		timeGaugeImage.fillAmount = fillAmount;
		// Green and blue follow the fill, so the gauge goes from white when full to red when
		// empty.
		timeGaugeImage.color = new Color(1.0f, fillAmount, fillAmount, 1.0f);
	}

	public void SetTime(float time)
	{
		// The clamp keeps the text from showing a negative value on the frame before TIMEUP is
		// set.
		if (time < 0.0f)
		{
			time = 0.0f;
		}
		timeText.text = time.ToString("0.00");
	}

	//フィーバー開始の準備完了通知
	public void EndFeverReady(){
		state = FEVER_STATE.WAIT;
	}

	//フィーバー開始のカウントダウン完了通知
	public void EndFeverCountDown(){
		state = FEVER_STATE.READY;
	}

	//点滅終了
	public void EndFlashingAnimation()
	{
		// isFlashingPlaying is cleared only here, so it stays true until someone calls this.
		isFlashingPlaying = false;
	}
}
