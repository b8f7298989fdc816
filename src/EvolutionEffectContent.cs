/*
 * Plays the evolution animation as a modal content. ContentActive stores the
 * SlammerEvolutionArgument and starts ShowEffectContent once. That coroutine loads the base image
 * by character id and the evolved unit's image and rarity through DataManager, shows the
 * controller, and tints the modal background while the animation runs. When the animation ends,
 * FinishEvolutionAnimation hides the modal, passing the argument on, and deactivates the content.
 * Leaving early through ContentDeactive stops the coroutine and undoes the loading overlay and the
 * tint.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// 進化演出コンテンツ.  
/// </summary>  
public class EvolutionEffectContent : NLContents {

    [SerializeField]
    private EvolutionEffectController effectController;

    private SlammerEvolutionArgument param;

    private Coroutine effectCoroutine;

    public EvolutionEffectContent() {
    }

    public override void ContentActive(ContentsArgument arg = null) {
        base.ContentActive(arg);

        param = null;
        if (arg is SlammerEvolutionArgument) {
            param = (SlammerEvolutionArgument)arg;
            // A non-null effectCoroutine means an animation is already running, so activating
            // again does not start another.
            if (effectCoroutine == null) {
                effectCoroutine = StartCoroutine(ShowEffectContent());
            }
        }
    }

    public override void ContentDeactive(ContentTypes nextContent) {
        param = null;

        // This cleanup runs only when the animation was interrupted; on normal completion
        // effectCoroutine is already null.
        if (effectCoroutine != null) {
            StopCoroutine(effectCoroutine);
            effectController.Hide();
            Singleton<UIModalManager>.Instance.StopLoading();
            Singleton<ContentsManager>.Instance.SetModalBackgroundColor(Color.white);
        }
        effectCoroutine = null;

        base.ContentDeactive(nextContent);
    }

    public void FinishEvolutionAnimation() {
        effectController.Hide();

        Singleton<ContentsManager>.Instance.HideModalContents(param);
        this.ContentDeactive(ContentTypes.None);
    }

    private IEnumerator ShowEffectContent() {
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

        Sprite baseUnitImage = null;
        Sprite evolutionUnitImage = null;
        int rare = 0;
        // A failed load leaves the sprite null, and the animation still runs.
        IEnumerator imageRequest = Singleton<NLResourceManager>.Instance.GetSlammerImage(param.BaseUnitCharacterId);
        yield return StartCoroutine(imageRequest);
        ResourceLoadResponse response = imageRequest.Current as ResourceLoadResponse;
        if (response.LoadCompleted) {
            baseUnitImage = response.LoadImage;
        }

        // If the evolved unit is not found, the rarity stays 0 and its image stays null.
        UnitData evolutionUnit = Singleton<DataManager>.Instance.GetUnitDataOfId(param.EvolutionUnitUniqueId);
        if (evolutionUnit != null) {
            rare = evolutionUnit.UnitCharacter.CharacterParam.rarity;
            IEnumerator evolutionImageRequest = Singleton<NLResourceManager>.Instance.GetSlammerImage(evolutionUnit.UnitCharacter.CharacterParam.character_id);
            yield return StartCoroutine(evolutionImageRequest);
            ResourceLoadResponse response2 = evolutionImageRequest.Current as ResourceLoadResponse;
            if (response2.LoadCompleted) {
                evolutionUnitImage = response2.LoadImage;
            }
        }

        this.effectController.Show(baseUnitImage, param);
        Singleton<UIModalManager>.Instance.StopLoading();

        Singleton<ContentsManager>.Instance.SetModalBackgroundColor(new Color(0.5882353f, 0.5882353f, 0.5882353f));
        yield return StartCoroutine(effectController.StartAnimation(evolutionUnitImage, rare));
        Singleton<ContentsManager>.Instance.SetModalBackgroundColor(Color.white);
        // Cleared before FinishEvolutionAnimation so the ContentDeactive it calls skips the
        // interrupt cleanup.
        effectCoroutine = null;

        this.FinishEvolutionAnimation();
    }
}
