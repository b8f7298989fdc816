/*
 * Floating damage text that rises: SetText fills the label, and Start asks iTween to move it
 * upValue units up in local space over two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

//伤害数字飘动的脚本
[RequireComponent(typeof(Text))]
public class BattleFlyText : MonoBehaviour {

	private Text flyText;
	public Text FlyText{
		get{
			if (flyText == null) {
				flyText = GetComponent<Text>();
			}
			return flyText;
		}
	}

	private RectTransform rectTransform;

    [SerializeField]
	private float upValue = 50f;//往上移动的距离

    public void SetText(string text){
        FlyText.text = text;
    }

    public void SetText(string text,Color color,int fontSize){
        FlyText.text = text;
        FlyText.color = color;
        FlyText.resizeTextMaxSize = fontSize;
    }

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		// With islocal true the target is parent-relative, e.g. localPosition y 10 and upValue 50
		// give target y 60, and the two-argument Vector3 sets z to 0.
		iTween.MoveTo(gameObject,iTween.Hash("Position",new Vector3(rectTransform.localPosition.x,rectTransform.localPosition.y + upValue),"islocal",true,"time",2f));
	}
}
