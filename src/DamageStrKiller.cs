/*
 * Shows a "killer" damage graphic built from Top and Bottom image halves and an Alpha text child.
 * The first hit scales it in. A bonus hit enlarges the whole object, shows and grows the Alpha
 * child while fading it, and slides the two halves apart in opposite directions. An ordinary later
 * hit runs a scale pulse, a position shake and a rotation together. Update starts an alpha fade
 * after visibleTime seconds without a hit, and Disable, the fade's oncomplete callback, hides the
 * object and returns both halves to local zero with no rotation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DamageStrKiller : DamageStr
{
	GameObject top;
	GameObject bottom;
	GameObject alphaStr;
	
	Image topTextImage;
	Image bottomTextImage;
	
	Text alphaText;
	
	Outline topTextOutline;
	Outline bottomTextOutline;
	
	float damageTime;
	bool isUnvisible;
	
	Hashtable damageHash2 = new Hashtable();
	
	Hashtable damageHash3 = new Hashtable();
	
	Hashtable disapperHashTop = new Hashtable();
	
	Hashtable disapperHashBottom = new Hashtable();
	
	Hashtable alphaAppearHash = new Hashtable();
	
	Hashtable alphaDisappearHash = new Hashtable();
	
	void Awake()
	{
		alphaStr = transform.FindChild("Alpha").gameObject;
		alphaText = alphaStr.GetComponent<Text>();
		top = transform.FindChild("Top").gameObject;
		bottom = transform.FindChild("Bottom").gameObject;
		Transform topText = top.transform.FindChild("Text");
		Transform bottomText = bottom.transform.FindChild("Text");
		topTextImage = topText.GetComponent<Image>();
		bottomTextImage = bottomText.GetComponent<Image>();
		
		// Final z angle, in degrees, of the hit rotation tween in damageHash3.
		float vibrationRange = -10.0f;

		appearHash.Add("scale",new Vector3(1.0f,1.0f,1.0f));
		appearHash.Add("time",0.1f);
		appearHash.Add("easeType","easeOutBack");
		
		damageHash.Add("from",new Vector3(0.8f,0.8f,0.8f));
		damageHash.Add("to",new Vector3(1.0f,1.0f,1.0f));
		damageHash.Add("time",0.1f);
		damageHash.Add("onupdate","SetScale");
		
		// The shake endpoints are fixed from the Awake position and are offset by 0.02 on both x
		// and y, so the shake runs diagonally.
		damageHash2.Add("from",new Vector3(transform.position.x - 0.02f,transform.position.y - 0.02f, transform.position.z));
		damageHash2.Add("to",new Vector3(transform.position.x + 0.02f,transform.position.y + 0.02f, transform.position.z));
		damageHash2.Add("time",0.05f);
		damageHash2.Add("onupdate","Vibration");
		damageHash2.Add("easeType","easeInOutElastic");
		
		// SetRotate writes an absolute z angle, so after this tween the object stays tilted at
		// vibrationRange degrees.
		damageHash3.Add("from",0.0f);
		damageHash3.Add("to",vibrationRange);
		damageHash3.Add("time",0.05f);
		damageHash3.Add("onupdate","SetRotate");
		damageHash3.Add("easeType","easeInOutElastic");
		
		disappearHash.Add("from",1.0f);
		disappearHash.Add("to",0.0f);
		disappearHash.Add("time",0.3f);
		disappearHash.Add("onupdate","SetAlpha");
		disappearHash.Add("oncomplete","Disable");
		
		// Local targets for the halves: Top slides up-right to (10, 4) and Bottom down-left to
		// (-6, -2), each after a 0.08 s delay, which splits the graphic apart.
		disapperHashTop.Add("position", new Vector3(10.0f,4.0f,transform.position.z));
		disapperHashTop.Add("time",1.0f);
		disapperHashTop.Add("delay",0.08f);
		disapperHashTop.Add("isLocal",true);
		disapperHashTop.Add("easeType","easeOutQubic");
		
		disapperHashBottom.Add("position",new Vector3(-6.0f,-2.0f,transform.position.z));
		disapperHashBottom.Add("time",1.0f);
		disapperHashBottom.Add("delay",0.08f);
		disapperHashBottom.Add("isLocal",true);
		disapperHashBottom.Add("easeType","easeOutQubic");
				
		bonusDamageHash.Add("from",new Vector3(0.2f,0.2f,0.2f));
		bonusDamageHash.Add("to",new Vector3(2.0f,2.0f,2.0f));
		bonusDamageHash.Add("time",0.1f);
		bonusDamageHash.Add("onupdate","SetScale");

		alphaAppearHash.Add("scale", new Vector3(8.0f,8.0f,8.0f));
		alphaAppearHash.Add("delay", 0.1f);
		alphaAppearHash.Add("time",0.5f);
		
		// The Alpha child fades from 0.1 to 0 over 0.5 s; onupdatetarget sends the SetAlpha calls
		// to alphaStr rather than to this object.
		alphaDisappearHash.Add("from",0.1f);
		alphaDisappearHash.Add("to",0.0f);
		alphaDisappearHash.Add("time",0.5f);
		alphaDisappearHash.Add("onupdate","SetAlpha");
		alphaDisappearHash.Add("onupdatetarget",alphaStr);
		alphaDisappearHash.Add("oncomplete","SetDisable");
		alphaDisappearHash.Add("oncompetetarget",alphaStr);
	}
	
	void DisplaceText()
	{
		// Pushes the halves apart along a 10-degree line: Top moves by about (5.91, 1.04) and
		// Bottom by the opposite, and repeated calls add up until Disable zeros both.
		top.transform.localPosition += new Vector3(Mathf.Cos(10 * Mathf.Deg2Rad) * 6,Mathf.Sin(10 * Mathf.Deg2Rad) * 6);
		bottom.transform.localPosition -= new Vector3(Mathf.Cos(10 * Mathf.Deg2Rad) * 6,Mathf.Sin(10 * Mathf.Deg2Rad) * 6);
	}
	
	void Update()
	{
		if(visibleTime < Time.time - damageTime && !isUnvisible)
		{
			isUnvisible = true;		
			iTween.ValueTo(gameObject,disappearHash);		
		}
	}
	
	public override void Damage (bool isBonus, int damage)
	{
		gameObject.SetActive(true);
		if(!m_isFirstDamage )
		{
			iTween.ScaleTo(gameObject,appearHash);
			m_isFirstDamage = true;
		}
		else if(isBonus)
		{
			// Bonus repeat hit: the root grows from 0.2 to 2.0 scale, and AlphaDisappear starts
			// another Alpha fade 0.1 s later.
			iTween.ValueTo(gameObject, bonusDamageHash);
			alphaStr.SetActive(true);
			iTween.ValueTo(alphaStr, alphaDisappearHash);
			iTween.ScaleTo(alphaStr,alphaAppearHash);
			
			iTween.MoveTo(top,disapperHashTop);
			iTween.MoveTo(bottom,disapperHashBottom);
			StartCoroutine("AlphaDisappear");
		}
		else
		{
			// Ordinary repeat hit: the three tweens run at once, pulsing the scale from 0.8 to
			// 1.0, shaking the position and rotating to vibrationRange.
			iTween.ValueTo(gameObject,damageHash);
			iTween.ValueTo(gameObject,damageHash2);
			iTween.ValueTo(gameObject,damageHash3);
		}
		damageTime = Time.time;
		// Both halves return to full alpha and keep their own RGB. SetAlpha forces their RGB to
		// white during fades.
		topTextImage.color = new Color(topTextImage.color.r, topTextImage.color.g, topTextImage.color.b, 1.0f);
		bottomTextImage.color = new Color(bottomTextImage.color.r, bottomTextImage.color.g, bottomTextImage.color.b, 1.0f);
	}
	
	public override IEnumerator Disappear()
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
		transform.localScale = Vector2.zero;
		m_isFirstDamage = false;
		
		// Undoes the moves from a bonus hit or DisplaceText, so the next use starts with the
		// halves joined.
		top.transform.localPosition = Vector3.zero;
		bottom.transform.localPosition = Vector3.zero;
		
		top.transform.eulerAngles = Vector3.zero;
		bottom.transform.eulerAngles = Vector3.zero;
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
		topTextImage.color = new Color (1.0f, 1.0f, 1.0f, alpha);
		bottomTextImage.color = new Color(1.0f, 1.0f, 1.0f, alpha);
	}

	public override void ResetPosition ()
	{
		transform.SetLocalPosition(0.0f, 67.4f, 0.0f);
	}
}
