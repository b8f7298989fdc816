/*
 * Sets a damage number's text, color and maximum auto-size, and destroys the object one second
 * after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleDamageText : MonoBehaviour
{
	[SerializeField]
	private Text damageText;

	public void SetText(int damage , Color color , int fontSize){
		damageText.text = damage.ToString();
		damageText.color = color;
		damageText.resizeTextMaxSize = fontSize;
	}

	void Start(){
		Invoke ("TextDestroy",1.0f);
	}

	private void TextDestroy(){
		Destroy (this.gameObject);
	}
}
