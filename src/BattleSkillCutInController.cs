/*
 * Displays a skill cut-in with a name, a detail text and a character image. Update hides it once
 * activeTime seconds have passed since the latest Show, and each new Show call restarts that
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleSkillCutInController : MonoBehaviour
{
    [SerializeField]
    private Text skillNameText;
    [SerializeField]
    private Text skillDetailText;
    [SerializeField]
    private Image characterImage;
    float activeEndTime = 0;

    [SerializeField]
    float activeTime = 2.8f;

    void Update()
    {
        if (gameObject.activeSelf && activeEndTime < Time.time)
        {
            Hide();
        }
    }

    public void Show(Sprite image, string skillName, string skillDetail)
    {
        skillNameText.text = skillName;
        skillDetailText.text = skillDetail;
        characterImage.sprite = image;
        characterImage.enabled = image == null ? false : true;
        gameObject.SetActive(true);
        // Example: Show at Time.time 10 with activeTime 2.8 sets 12.8, so Update calls Hide on the
        // first frame after that.
        activeEndTime = Time.time + activeTime;
    }

    public void Hide()
    {
        skillNameText.text = string.Empty;
        skillDetailText.text = string.Empty;
        characterImage.enabled = false;
        characterImage.sprite = null;
        gameObject.SetActive(false);
    }
}
