/*
 * Plays the gacha draw sequence. Show picks the machine and animation sprites for a diamond or
 * friend draw and arms tap input. The StartAnimation coroutine then waits for a tap, sets the
 * matching animator flag, waits until FinishGachaPlayAnimation is called, and spawns one capsule
 * per drawn unit. Taps arrive through LeanTouch while the component is enabled and count only
 * while isActive is set; Hide clears the flags and the animator state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GachaEffectController : MonoBehaviour {
    [SerializeField]
    private RectTransform capsuleParent;
    [SerializeField]
    private GameObject capsulePrefab;
    [SerializeField]
    private Vector3 initCapsulePos;
    [SerializeField]
    private Animator gachaAnimator;
    [SerializeField]
    private Image gachaObjImage;
    [SerializeField]
    private Sprite friendObjImage;
    [SerializeField]
    private Image animationImage;
    [SerializeField]
    private Sprite friendAnimationImage;
    [SerializeField]
    private Sprite rareAnimationImage;
    [SerializeField]
    private GameObject tapText;
    [SerializeField]
    private Image eyeImage;

    private bool isGachaAnimation = false;
    private bool isActive;
    private bool isTapStart;

    public void Show(GachaResultArgument arg, Sprite rareImage)
    {
        UIReset();
        if (arg != null)
        {
            if (arg.IsDiaGacha)
            {
                // A diamond draw falls back to the friend machine sprite when no rare image is
                // given.
                gachaObjImage.sprite = rareImage == null ? friendObjImage : rareImage;
                animationImage.sprite = rareAnimationImage;
                
            }
            else
            {
                gachaObjImage.sprite = friendObjImage;
                animationImage.sprite = friendAnimationImage;
            }
        }
        tapText.SetActive(true);
        gameObject.SetActive(true);
        // Both animator flags are cleared so that a previous run's flag does not carry over.
        gachaAnimator.SetBool("RarePlay", false);
        gachaAnimator.SetBool("FriendPlay", false);
        isTapStart = false;
        isActive = true;
    }

    private void UIReset()
    {
        eyeImage.color = Color.white;

    }

    public void Hide()
    {
        isActive = false;
        isTapStart = false;
        tapText.SetActive(false);
        gachaAnimator.SetBool("RarePlay", false);
        gachaAnimator.SetBool("FriendPlay", false);
        gameObject.SetActive(false);
    }

    public IEnumerator StartAnimation(GachaResultArgument arg)
    {
        UIReset();

        yield return new WaitForSeconds(0.5f);
        tapText.SetActive(true);
        // The flag is cleared after the 0.5 s delay, so taps made before the tap text appears are
        // ignored.
        isTapStart = false;
        while (!isTapStart)
        {
            yield return new WaitForEndOfFrame();
        }
        tapText.SetActive(false);
        if(arg.EffectType == GachaResultArgument.GachaType.DoubleRare)
        {
            // 目を黄色へ
            eyeImage.color = Color.yellow;
        }

        isGachaAnimation = false;
        
        if (arg != null)
        {
            if (arg.IsDiaGacha)
            {
                isGachaAnimation = true;
                gachaAnimator.SetBool("RarePlay", true);
            }
            else
            {
                isGachaAnimation = true;
                gachaAnimator.SetBool("FriendPlay", true);
            }
        }
        // This loop exits only once FinishGachaPlayAnimation clears the flag; if that method is
        // never called, the coroutine keeps waiting.
        while (isGachaAnimation)
        {
            yield return new WaitForEndOfFrame();
        }

        // Ids with no unit data are skipped. Capsules are spawned 0.1 s apart, so three units take
        // 0.3 s, followed by the final 1 s wait.
        foreach (long id in arg.UnitUniqueIdList)
        {
            UnitData unit = DataManager.Instance.GetUnitDataOfId(id);
            if (unit == null)
            {
                continue;
            }

            GenerateCapsule(unit.UnitCharacter.CharacterParam.rarity);

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1.0f);
    }

    public void FinishGachaPlayAnimation()
    {
        isGachaAnimation = false;
    }

    private GameObject GenerateCapsule(int rarity)
    {
        // Capsules are parented under capsuleParent and are not destroyed by this class.
        GameObject capsuleObj = GameObject.Instantiate(capsulePrefab) as GameObject;
        capsuleObj.transform.SetParent(capsuleParent);
        capsuleObj.transform.localScale = Vector3.one;
        capsuleObj.transform.localPosition = initCapsulePos;

        Image capsuleImage = capsuleObj.GetComponent<Image>();
        if (capsuleImage != null)
        {
            capsuleImage.sprite = NLResourceManager.Instance.GetCapsuleImage(rarity);
        }
        return capsuleObj;
    }

    protected virtual void OnEnable()
    {
        Lean.LeanTouch.OnFingerTap +=  OnFingerTap;
    }

    protected virtual void OnDisable()
    {
        Lean.LeanTouch.OnFingerTap -= OnFingerTap;
    }

    private void OnFingerTap(Lean.LeanFinger finger)
    {
        if (!isActive)
        {
            return;
        }
        // The start sound plays on every tap while the effect is active, including repeated taps.
        NLSoundManager.Instance.SEGachaStartPlay();
        isTapStart = true;
    }
}
