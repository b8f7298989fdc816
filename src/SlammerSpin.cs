/*
 * Shows a count on a UI Text and animates decreases with iTween. m_Count holds the true value at
 * once, while the text rolls from the old number to the new one, enlarged, and CountDownComplete
 * restores its scale and final value. DestroySpinCount fades the text out, then destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlammerSpin : MonoBehaviour {
	[SerializeField] Text countText;

	private int m_Count;

	public void Init(int count)
	{
		m_Count = count;
		countText.text = count.ToString();
	}

	public void SetPosition(Vector3 pos)
	{
		transform.position = pos;
	}

	public void Show()
	{
		countText.enabled = true;
	}

	public void Hide()
	{
		countText.enabled = false;
    }

    public void CountDown(int count, float time = 0.8f)
    {
        // Stops any running tween first, so two countdowns never write the text at the same time.
        iTween.Stop(gameObject);

        int old = m_Count;
        m_Count -= count;
        // Clamps at zero, so a count of 3 minus 5 shows 0.
        if(m_Count < 0)
        {
            m_Count = 0;
        }

        countText.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        iTween.ValueTo(gameObject, iTween.Hash("from", (float)old, "to", (float)m_Count, "time", time, "onUpdate", "UpdateSpinCountValue", "oncomplete", "CountDownComplete", "oncompletetarget", gameObject));
    }

    public void SetSpinCount(int count)
    {
        iTween.Stop(gameObject);

        m_Count = count;
        countText.text = count.ToString();
    }

    void UpdateSpinCount(int count)
    {
        countText.text = count.ToString("N0");
    }

    private void UpdateSpinCountValue(float value)
    {
        // The tween gives floats, so 4.6 is shown as 5.
        UpdateSpinCount(Mathf.RoundToInt(value));
    }

    void CountDownComplete()
    {
        countText.transform.localScale = Vector3.one;
        countText.text = m_Count.ToString("N0");
    }

    public void DestroySpinCount()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.75f, "onupdate", "UpdateHandler", "onupdatetarget", gameObject, "oncomplete", "FinishDestroyAnimation", "oncompletetarget", gameObject));
    }

    void UpdateHandler(float value)
    {
        // The alpha goes from 1 to 0 over 0.75 seconds.
        Color color = countText.color;
        color.a = value;
        countText.color = color;
    }
    public void FinishDestroyAnimation()
    {
        Destroy(gameObject);
    }
}
