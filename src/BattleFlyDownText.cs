/*
 * Floating damage text that drifts downward: callers fill in the label, and on Start iTween is
 * asked to move it downValue units lower in local space over two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

//伤害数字飘动的脚本
[RequireComponent(typeof(Text))]
public class BattleFlyDownText : MonoBehaviour {

    private Text flyText;
    public Text FlyText {
        get {
            // Fetched lazily, so SetText works even when called before Start.
            if (flyText == null) {
                flyText = GetComponent<Text>();
            }
            return flyText;
        }
    }

    private RectTransform rectTransform;

    [SerializeField]
    private float downValue = 50f; //往下移动的距离

    public void SetText(string text) {
        FlyText.text = text;
    }

    public void SetText(string text, Color color, int fontSize) {
        FlyText.text = text;
        FlyText.color = color;
        // Sets only the Best Fit size cap, not Text.fontSize, so it takes effect only when Best
        // Fit is enabled.
        FlyText.resizeTextMaxSize = fontSize;
    }

    // Use this for initialization
    void Start() {
        rectTransform = GetComponent<RectTransform>();
        iTween.MoveTo(gameObject, iTween.Hash("Position", new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y - downValue), "islocal", true, "time", 2f));
    }
}
