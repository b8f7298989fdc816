/*
 * Shows a help image in a popup. ShowHelp hides the image and close button, activates the window
 * and starts loading the named asset. The close button appears once loading finishes, whether or
 * not an image was obtained.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelpWindow : MonoBehaviour {
    [SerializeField]
    private Image helpImage;
    [SerializeField]
    private GameObject closeButton;

    public void ShowHelp(string assetName)
    {
        helpImage.enabled = false;

        closeButton.SetActive(false);
        // The window must be active before StartCoroutine, because Unity cannot start coroutines
        // on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(LoadImage(assetName));
    }

    public void CloseButtonTapped()
    {
        NLSoundManager.Instance.SEButtonPlay();

        helpImage.enabled = false;
        helpImage.sprite = null;

        closeButton.SetActive(false);
        gameObject.SetActive(false);
    }

    private IEnumerator LoadImage(string assetName)
    {
        var imageRequest = NLResourceManager.Instance.GetHelpImage(assetName);
        yield return StartCoroutine(imageRequest);
        // The response is the last value the loading enumerator yielded.
        ResourceLoadResponse response = imageRequest.Current as ResourceLoadResponse;

        if (response.LoadCompleted)
        {
            helpImage.sprite = response.LoadImage;
            helpImage.enabled = response.LoadImage != null;
        }

        closeButton.SetActive(true);
    }
}
