/*
 * Shows a "bad" damage image that pops in on the first hit, shakes on later hits, and fades out
 * once hits stop. Awake fills the iTween parameter tables once. Damage restarts the visibility
 * clock, and Update starts the fade when visibleTime seconds pass without a new hit. The fade's
 * oncomplete callback, Disable, hides the object and clears m_isFirstDamage, so the next hit
 * replays the pop-in. SetAlpha, SetScale and Vibration are reached by name as iTween callbacks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DamageStrBad : DamageStr
{
	private Image textImage;
	private GameObject alphaStr;
	/// <summary>
	/// Time.time of the latest Damage call; Update measures the idle period from it.
	/// </summary>
	private float damageTime;
	/// <summary>
	/// Set once the fade starts so that Update does not launch it again every frame; Disable clears
	/// it.
	/// </summary>
	private bool isUnvisible;
	
	private Hashtable disapperHash2 = new Hashtable();
	private Hashtable alphaAppearHash = new Hashtable();
	private Hashtable alphaDisappearHash = new Hashtable();
	
	
	
	void Awake()
	{
		textImage = GetComponent<Image>();
		alphaStr = transform.FindChild("Alpha").gameObject;
		
		appearHash.Add("scale",new Vector3(0.8f,0.8f,0.8f));
		appearHash.Add("time",0.1f);
		appearHash.Add("easeType","easeOutBack");
		
		// The endpoints are captured at Awake, so the shake runs between fixed world points 0.01
		// either side of where the object sat then, e.g. x=5 gives 4.99 to 5.01.
		damageHash.Add("from",new Vector3(transform.position.x - 0.01f,transform.position.y, transform.position.z));
		damageHash.Add("to",new Vector3(transform.position.x + 0.01f,transform.position.y, transform.position.z));
		damageHash.Add("time",0.05f);
		damageHash.Add("onupdate","Vibration");
		damageHash.Add("easeType","easeInOutElastic");
		
		
		disappearHash.Add("from",1.0f);
		disappearHash.Add("to",0.0f);
		disappearHash.Add("time",0.4f);
		disappearHash.Add("onupdate","SetAlpha");
		// Disable runs only when this fade completes, and it is what resets the object for reuse.
		disappearHash.Add("oncomplete","Disable");
		
		disapperHash2.Add("position", new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z));
		disapperHash2.Add("time", 0.4f);
		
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
		// Example: with visibleTime 1.0 and the last hit at 3.0, at Time.time 4.1 the gap of 1.1
		// exceeds 1.0 and the fade begins once.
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
			// Moving it to the end of the sibling list makes it draw over its UI siblings.
			transform.SetAsLastSibling();

			iTween.ScaleTo(gameObject,appearHash);
			m_isFirstDamage = true;
		}
		else
		{
			iTween.StopByName(gameObject, "ShakePosition");
			iTween.ShakePosition(
				gameObject,
				iTween.Hash("x", 0.05f, "time", 0.1f)
				);
		}
		damageTime = Time.time;
		// Puts alpha back to 1 so that a hit during a fade shows the image again.
		textImage.color = new Color(textImage.color.r, textImage.color.g, textImage.color.b, 1.0f);			
		
	}
	
	public override IEnumerator Disappear ()
	{
		yield return new WaitForSeconds (visibleTime);
		iTween.ValueTo(gameObject,disappearHash);
		// Collapses the scale at once instead of waiting for the fade to reach Disable.
		transform.localScale = Vector2.zero;
		m_isFirstDamage = false;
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
		transform.localScale = Vector2.zero;
		m_isFirstDamage = false;
	}
	
	void SetScale(Vector3 scale)
	{
		transform.localScale = scale;
	}
	
	void SetRotate(float zRotate)
	{
		transform.eulerAngles = new Vector3(0.0f ,0.0f, zRotate);
	}
	
	void Vibration(Vector3 pos)
	{
		transform.position = pos;
	}
	
	void SetAlpha(float alpha)
	{
		textImage.color = new Color (textImage.color.r, textImage.color.g, textImage.color.b, alpha);
	}
}
