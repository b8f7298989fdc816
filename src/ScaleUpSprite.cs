/*
 * Pops a sprite in with a scale tween after delayTime, keeps it visible for visibleTime seconds,
 * then fades its alpha from 1 to 0 over 0.5 seconds. A startTime of -1 means idle, and calling
 * Appear again restarts the cycle.
 */
using UnityEngine;
using System.Collections;

public class ScaleUpSprite : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;
	private Vector3 initialScale;

	//アクションが始まるまでの時間（スケーリングアクションのdelayだといっしょにalpah値が動いてしまうため）
	public float delayTime;
	private bool isDisappear;
	
    private Hashtable appearHash = new Hashtable();
	private Hashtable disappearHash = new Hashtable();

	//表示スケール
	public float scale = 1.0f;
	//表示開始時刻
	private float startTime = -1.0f;
	//何秒間表示するか
	public float visibleTime = 1.0f;

	void Awake()
	{
		// scale is read once here, so changing it after Awake has no effect on the tween.
		appearHash.Add("scale", new Vector3(scale, scale, scale));
		appearHash.Add("easeType", "easeOutBack");
		appearHash.Add("time", 0.2f);
		
		disappearHash.Add("from", 1.0f);
		disappearHash.Add("to", 0.0f);
		disappearHash.Add("time", 0.5f);
		// ValueTo calls SetAlpha each update with the interpolated value. At the end, Disable
		// resets startTime so Update stops checking.
		disappearHash.Add("onupdate", "SetAlpha");
		disappearHash.Add("oncomplete", "Disable");

		spriteRenderer = GetComponent<SpriteRenderer>();
		initialScale = transform.localScale;
	}

	void Start()
	{
		Invoke("Appear", delayTime);
	}


	void Update()
	{
		// Example: with visibleTime 1 and an appearance at t=2, the fade starts on the first frame
		// after t=3. isDisappear keeps it to a single fade.
		if(startTime >= 0.0f && visibleTime < Time.time - startTime)
        {
			if(!isDisappear)
            {
				isDisappear = true;
				iTween.ValueTo(gameObject, disappearHash);
			}
		}
	}

	public void Appear()
    {
		isDisappear = false;
		startTime = Time.time;
		// Resetting to initialScale makes each tween grow from the original size.
		transform.localScale = initialScale;
		SetAlpha(1.0f);
		iTween.ScaleTo(gameObject, appearHash);
	}
	private void SetAlpha(float alpha)
    {
		spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
	}

	private void Disable()
    {
		startTime = -1.0f;
	}
}
