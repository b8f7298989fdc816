/*
 * Fills a header's title and return button, and on a return tap plays a button sound and asks
 * ContentsManager to go back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentHeader : MonoBehaviour
{
    [SerializeField] private Text titleText;
    [SerializeField] private GameObject returnButton;

    public void SetVisible(bool visible)
    {
        this.gameObject.SetActive(visible);
    }

    public void SetHeaderInfo(string title, bool showButton)
    {
        returnButton.SetActive(showButton);
        titleText.text = title;
    }

    public void SetHeaderInfo(NLContents content, bool showButton)
    {
        SetHeaderInfo(content.ContentName, showButton);
        // Hides the whole header object when the content's ShowHeader is false, after its title
        // and button are set.
        SetVisible(content.ShowHeader);
    }

    public void ReturnButtonTapped()
    {
        // While UI is disabled, taps do nothing, so no sound plays and no return happens.
        if (Singleton<ContentsManager>.Instance.UIDisabled)
            return;

        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        Singleton<ContentsManager>.Instance.ReturnContents();
    }
}
