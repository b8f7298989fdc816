/*
 * Shows the damage amount as text, colored by damage type and drawn with a material picked by
 * damage attribute. SetDamageType and SetDamageAttribulte must be called before Damage, because
 * Damage reads both values when it writes the number. A bonus hit scales the text to
 * bonusDamageRatio times fontSize and then fades it through BonusDisappear. Other hits play a
 * tween chosen by damage type and then fade through Disappear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
// Visual 스크립트
[RequireComponent(typeof(Text))]
public class DamageStrNumber : DamageStr
{
	DamageType damageType;
	
	
	
	Text text;
	public Color normalColor;
	public Color goodColor;
	public Color badColor;
	/// <summary>
	/// Start alpha of the fade. Awake copies it into disappearHash, so later changes to it have no
	/// effect.
	/// </summary>
	public float alpha = 0.0f;
	
	/// <summary>
	/// Its integer value indexes attributeFont, so every attribute used must fall within that
	/// array's length.
	/// </summary>
	DamageAttribute damageAttribute = DamageAttribute.RED;
	
	public Vector3 fontSize = Vector3.one;
	
	public float bonusDamageRatio = 2.3f;
	public float badDamageRatio = 0.5f;
	
	float startTime;
	
	bool isDisappear;
	
	public Material[] attributeFont = new Material[4];
	
	Hashtable badDamageHash = new Hashtable();
	
	Hashtable badDisapperHash = new Hashtable();
	void Awake()
	{
		text = GetComponent<Text>();
		
		appearHash.Add("scale",fontSize);
		appearHash.Add("time",0.1f);
		appearHash.Add("easeType","easeOutBack");
		
		damageHash.Add("from",Vector3.zero);
		damageHash.Add("to",fontSize);
		damageHash.Add("time",0.1f);
		damageHash.Add("onupdate","SetScale");
		damageHash.Add("easeType","easeOutBack");
		
		
		disappearHash.Add("from",alpha);
		disappearHash.Add("to",0.0f);
		disappearHash.Add("time",0.2f);
		disappearHash.Add("onupdate","SetAlpha");

		// Example: fontSize (1,1,1) with a ratio of 2.3 gives a bonus target scale of
		// (2.3,2.3,2.3), computed once here.
		bonusDamageHash.Add("scale",(fontSize * bonusDamageRatio));
		bonusDamageHash.Add("time",0.2f);
		bonusDamageHash.Add("easeType","easeOutBack");
	}
	
	void Start()
	{
		startTime = Time.time;
		// Target 0.2 below the world position at Start; it is used only when a bonus hit lands on
		// BAD damage.
		badDisapperHash.Add("position", new Vector3(transform.position.x,transform.position.y-0.2f, transform.position.z));
		badDisapperHash.Add("time",0.3f);
	}
	
	void Update()
	{
		if(visibleTime < Time.time - startTime && !isDisappear)
		{
			isDisappear = true;
			Disappear();
		}
	}
	
	public void SetDamageType(DamageType type)
	{
		damageType = type;
	}
	
	public void SetDamageAttribulte(DamageAttribute attr)
	{
		damageAttribute = attr;
	}
	

	public override void ResetPosition ()
	{
		transform.SetLocalPosition(0.0f, 67.4f, 0.0f);
	}
	public override void Damage (bool isBonus, int damage)
	{
		text.text = damage.ToString();
		
		// No case sets a color for KILLER, so its text keeps whatever color it already had.
		switch(damageType)
		{
			case DamageType.NORMAL:
				text.color = normalColor;
				break;
			
			case DamageType.BAD:
				text.color = badColor;
			break;
			
			case DamageType.GOOD:
			
				text.color = goodColor;
			break;
		}
		
		text.material = attributeFont[(int)damageAttribute];
		
		
		if(isBonus)
		{
			iTween.ScaleTo(gameObject,bonusDamageHash);
			
			StartCoroutine("BonusDisappear");
		}
		else
		{
			switch(damageType)
			{
				case DamageType.NORMAL:
					iTween.ValueTo(gameObject,damageHash);
				break;
				
				case DamageType.BAD:
					
					// BAD hits shrink the number to badDamageRatio of fontSize (0.5 gives half
					// size) and then shake it 0.01 either side of its current position.
					transform.localScale = fontSize * badDamageRatio;
			
					badDamageHash.Add("from",new Vector3(transform.position.x - 0.01f,transform.position.y, transform.position.z));
					badDamageHash.Add("to",new Vector3(transform.position.x + 0.01f,transform.position.y, transform.position.z));
					badDamageHash.Add("time",0.05f);
					badDamageHash.Add("onupdate","Vibration");
					badDamageHash.Add("easeType","easeInOutElastic");
					
					iTween.ValueTo(gameObject,badDamageHash);
				break;
				
				case DamageType.GOOD:
					iTween.ValueTo(gameObject,damageHash);
				break;
				case DamageType.KILLER:
					iTween.ValueTo(gameObject,damageHash);
				break;
			}
			
			StartCoroutine("Disappear");
		}
		
	}
	
	public override IEnumerator Disappear()
	{
		yield return new WaitForSeconds(visibleTime);
		iTween.ValueTo(gameObject,disappearHash);
	}
	
	public IEnumerator BonusDisappear()
	{
		yield return new WaitForSeconds(visibleTime);
		
		// A bonus BAD number also drops 0.2 while it fades.
		if(damageType == DamageType.BAD)
			iTween.MoveTo(gameObject, badDisapperHash);
		
		iTween.ValueTo(gameObject,disappearHash);
	}
	
	void SetAlpha(float alpha)
	{
		text.color = new Color (text.color.r, text.color.g, text.color.b, alpha);
	}
	
	void SetScale(Vector3 scale)
	{
		transform.localScale = scale;
	}

	void Vibration(Vector3 pos)
	{
		transform.position = pos;
	}
}
