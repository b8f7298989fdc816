/*
 * Plays the open animation for a single owned unit as a modal. The coroutine looks the unit up by
 * unique id, loads its image and shows the effect at its rarity. While the animation runs it greys
 * the modal background, then restores white and closes the modal with the same argument.
 * Deactivating mid-run stops the coroutine, hides the effect, stops the loading overlay and
 * restores the background.
 */
using System.Collections;
using UnityEngine;
using MasterDataDefine;

public class GachaOpenEffectContent : NLContents
{
    [SerializeField]
    private GachaOpenEffectController effectController = null;             //ガチャ演出

    private GachaOpenEffectArgument param;
    Coroutine effectCoroutine;

    public override void ContentActive(ContentsArgument arg = null)
    {
        base.ContentActive(arg);
        param = null;

        if (arg is GachaOpenEffectArgument)
        {
            param = (GachaOpenEffectArgument)arg;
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
            // Without this, stopping during the animation would leave the grey background set in
            // ShowEffectContent.
            Singleton<ContentsManager>.Instance.SetModalBackgroundColor(Color.white);
        }
        effectCoroutine = null;

        base.ContentDeactive(nextContent);
    }

    public void FinishGachaOpenAnimation()
    {
        effectController.Hide();
        Singleton<ContentsManager>.Instance.HideModalContents(param);
        ContentDeactive(ContentTypes.None);
    }

    private IEnumerator ShowEffectContent()
    {
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
        UnitData unit = Singleton<DataManager>.Instance.GetUnitDataOfId(param.UnitUniqueId);
        Sprite unitImage = null;
        if (unit != null)
        {
            IEnumerator imageRequest = Singleton<NLResourceManager>.Instance.GetSlammerImage(unit.UnitCharacter.CharacterParam.character_id);
            yield return StartCoroutine(imageRequest);
            ResourceLoadResponse response = imageRequest.Current as ResourceLoadResponse;
            if (response.LoadCompleted)
            {
                unitImage = response.LoadImage;
            }
        }
        // An unknown unique id falls back to rarity 1 with no image, and the animation step is
        // skipped, so the modal closes right after Show.
        int rarity = 1;
        if (unit != null)
        {
            rarity = unit.UnitCharacter.CharacterParam.rarity;
        }

        effectController.Show(rarity);
        Singleton<UIModalManager>.Instance.StopLoading();

        if (unit != null)
        {
            // 150/255 per channel gives a mid grey.
            Singleton<ContentsManager>.Instance.SetModalBackgroundColor(new Color(150.0f / 255.0f, 150.0f / 255.0f, 150.0f / 255.0f));
            yield return StartCoroutine(effectController.StartAnimation(rarity, unitImage));
            Singleton<ContentsManager>.Instance.SetModalBackgroundColor(Color.white);
        }

        // Cleared first so the ContentDeactive called by FinishGachaOpenAnimation does not repeat
        // the cleanup for a finished run.
        effectCoroutine = null;
        FinishGachaOpenAnimation();
    }
}
