/*
 * Plays the gacha draw animation as a modal for a GachaResultArgument. Activation stores the
 * argument and starts a single effect coroutine. That coroutine loads the rare image, shows the
 * controller and waits for its animation. FinishGachaAnimation then hides the effect, closes the
 * modal with the argument and deactivates. Deactivating mid-run stops the coroutine and hides the
 * effect and the loading overlay.
 */
using System.Collections;
using UnityEngine;
using MasterDataDefine;

public class GachaEffectContent : NLContents
{
    [SerializeField]
    private GachaEffectController effectController = null;             //ガチャ演出

    private GachaResultArgument param;
    Coroutine effectCoroutine;

    public override void ContentActive(ContentsArgument arg = null)
    {
        base.ContentActive(arg);
        param = null;

        if (arg is GachaResultArgument)
        {
            param = (GachaResultArgument)arg;
            // If a run is already going, activation only replaces param and does not start a
            // second coroutine.
            if (effectCoroutine == null)
            {
                effectCoroutine = StartCoroutine(ShowEffectContent());
            }
        }
    }

    public override void ContentDeactive(ContentTypes nextContent)
    {
        param = null;
        if (effectCoroutine != null)
        {
            StopCoroutine(effectCoroutine);
            effectController.Hide();
            Singleton<UIModalManager>.Instance.StopLoading();
        }
        effectCoroutine = null;

        base.ContentDeactive(nextContent);
    }

    public void FinishGachaAnimation()
    {
        effectController.Hide();
        Singleton<ContentsManager>.Instance.HideModalContents(param);
        ContentDeactive(ContentTypes.None);
    }

    private IEnumerator ShowEffectContent()
    {
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
        // Stays null if loading fails, and Show is still called with it.
        Sprite rareObjImage = null;
        IEnumerator imageRequest = Singleton<NLResourceManager>.Instance.GetGachaRareImage();
        yield return StartCoroutine(imageRequest);
        ResourceLoadResponse response = imageRequest.Current as ResourceLoadResponse;
        if (response.LoadCompleted)
        {
            rareObjImage = response.LoadImage;
        }
        
        effectController.Show(param, rareObjImage);
        Singleton<UIModalManager>.Instance.StopLoading();

        yield return StartCoroutine(effectController.StartAnimation(param));

        // Cleared first so the ContentDeactive called by FinishGachaAnimation skips the
        // stop-and-hide branch for a run that has already ended.
        effectCoroutine = null;
        FinishGachaAnimation();
    }
}
