/*
 * Shows a "good" damage image that scales in on the first hit and pulses on each later hit, then
 * fades out after visibleTime seconds without hits. Awake builds the iTween tables. Damage records
 * the hit time, and Update starts the fade, whose oncomplete callback Disable hides the object and
 * resets the first-hit flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class DamageStrGood : DamageStr
{
	
	
	private Image textImage;
	private GameObject alphaStr;
	private float damageTime;
	private bool isUnvisible;
	
	
	private Hashtable alphaAppearHash = new Hashtable();
	private Hashtable alphaDisappearHash = new Hashtable();
	
	void Awake()
	{
		textImage = GetComponent<Image>();
		alphaStr = transform.FindChild("Alpha").gameObject;
		
		appearHash.Add("scale",new Vector3(1.0f,1.0f,1.0f));
		appearHash.Add("time",0.1f);
		appearHash.Add("easeType","easeOutBack");
		
		damageHash.Add("from",new Vector3(0.5f,0.5f,0.5f));
		damageHash.Add("to",new Vector3(1.2f,1.2f,1.2f));
		damageHash.Add("time",0.1f);
		// Each tween step passes the interpolated vector to SetScale, so the pulse drives
		// localScale directly from 0.5 to 1.2.
		damageHash.Add("onupdate","SetScale");
		
		disappearHash.Add("from",1.0f);
		disappearHash.Add("to",0.0f);
		disappearHash.Add("time",0.3f);
		disappearHash.Add("onupdate","SetAlpha");
		disappearHash.Add("oncomplete","Disable");
		
		bonusDamageHash.Add("from",new Vector3(0.2f,0.2f,0.2f));
		bonusDamageHash.Add("to",new Vector3(2.0f,2.0f,2.0f));
		bonusDamageHash.Add("time",0.1f);
		bonusDamageHash.Add("onupdate","SetScale");
		bonusDamageHash.Add("easeType","easeOutBack");
		
		alphaAppearHash.Add("scale", new Vector3(10.0f,10.0f,10.0f));
		alphaAppearHash.Add("delay", 0.05f);
		alphaAppearHash.Add("time",0.5f);
		
		alphaDisappearHash.Add("from",0.1f);
		alphaDisappearHash.Add("to",0.0f);
		alphaDisappearHash.Add("time",0.5f);
		alphaDisappearHash.Add("onupdate","SetAlpha");
		alphaDisappearHash.Add("onupdatetarget",alphaStr);
		alphaDisappearHash.Add("oncomplete","SetDisable");
		alphaDisappearHash.Add("oncompetetarget",alphaStr);
	}
	
	void Update()
	{
		// isUnvisible stops the fade from being restarted every frame until Disable clears it.
		if(visibleTime < Time.time - damageTime && !isUnvisible)
		{
			isUnvisible = true;		
			iTween.ValueTo(gameObject,disappearHash);		
		}
	}
	
	public override void ResetPosition ()
	{
		transform.SetLocalPosition(0.0f, 67.4f, 0.0f);
	}
	
	public override void Damage (bool isBonus, int damage)
	{
		gameObject.SetActive(true);
		if(!m_isFirstDamage)
		{
			iTween.ScaleTo(gameObject,appearHash);
			m_isFirstDamage = true;
		}
		else
		{
			//앞으로 가져오기
			transform.SetAsLastSibling();
			// The pulse always starts from 0.5, so each repeat hit snaps the image smaller before
			// it grows to 1.2.
			iTween.ValueTo(gameObject,damageHash);
		}
		damageTime = Time.time;
		// Resetting alpha to 1 makes a hit that lands during a fade show the image fully again.
		textImage.color = new Color(textImage.color.r, textImage.color.g, textImage.color.b, 1.0f);
	}
	
	public override IEnumerator Disappear ()
	{
		yield return new WaitForSeconds (visibleTime);
		iTween.ValueTo(gameObject,disappearHash);
	}
	
	public IEnumerator AlphaDisappear()
	{
		yield return new WaitForSeconds(0.1f);
		iTween.ValueTo(alphaStr, alphaDisappearHash);
	}
	
	void Disable()
	{
		gameObject.SetActive (false);
		isUnvisible = false;
		// At zero scale, the next appear tween grows the image from nothing.
		transform.localScale = Vector2.zero;
		m_isFirstDamage = false;
	}
	
	void SetScale(Vector3 scale)
	{
		transform.localScale = scale;
	}
	
	void SetAlpha(float alpha)
	{
		textImage.color = new Color (textImage.color.r, textImage.color.g, textImage.color.b, alpha);
	}
}
