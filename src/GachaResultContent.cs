/*
 * Shows the results of a gacha draw as a row of up to ten capsules that open one by one.
 * ContentActive clears all slots, stores the gacha id and starts ResultAnimation. The coroutine
 * fills the slots, then opens each capsule in turn. For a unit listed as newly obtained, it opens
 * the GachaOpenEffect modal and pauses until ContentCooperation clears the shared effectStop flag.
 * UI input stays off and icon taps are ignored until the animation ends, when the confirm button
 * appears. The confirm button then goes back, or to the gacha main screen if the gacha id no
 * longer exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GachaResultContent :  NLContents {
  #region SerializeField
  [SerializeField] private Canvas frontParticleCanvas;
  [SerializeField] private GameObject capsuleOpenEffect;
  [SerializeField] private GameObject confirmButton;
  [SerializeField] private Image capsule1;
  [SerializeField] private Image capsule2;
  [SerializeField] private Image capsule3;
  [SerializeField] private Image capsule4;
  [SerializeField] private Image capsule5;
  [SerializeField] private Image capsule6;
  [SerializeField] private Image capsule7;
  [SerializeField] private Image capsule8;
  [SerializeField] private Image capsule9;
  [SerializeField] private Image capsule10;
  [SerializeField] private SlammerIconController getSlammer1;
  [SerializeField] private SlammerIconController getSlammer2;
  [SerializeField] private SlammerIconController getSlammer3;
  [SerializeField] private SlammerIconController getSlammer4;
  [SerializeField] private SlammerIconController getSlammer5;
  [SerializeField] private SlammerIconController getSlammer6;
  [SerializeField] private SlammerIconController getSlammer7;
  [SerializeField] private SlammerIconController getSlammer8;
  [SerializeField] private SlammerIconController getSlammer9;
  [SerializeField] private SlammerIconController getSlammer10;
  #endregion

  /// <summary>
  /// Null until activation with a GachaResultArgument, and cleared again by SetEmpty;
  /// ReturnContentsArgument and ConfirmButtonTapped branch on it.
  /// </summary>
  private int? gachaId = null;
  /// <summary>
  /// Handle of the running ResultAnimation; while it is non-null ContentActive starts no second
  /// run, and it is cleared on deactivation and when the coroutine finishes.
  /// </summary>
  private Coroutine animationCoroutine;
  /// <summary>
  /// Set true just before the open-effect modal is shown; ResultAnimation waits frame by frame
  /// until ContentCooperation sets it back to false.
  /// </summary>
  private bool effectStop = false;
  /// <summary>
  /// True while ResultAnimation runs; LongPressIcon returns early so no detail modal can open
  /// mid-animation.
  /// </summary>
  private bool isAnimation = false;

  #region implemented abstract members of NLContents

  public override void ContentActive(ContentsArgument arg = null) {
    base.ContentActive(arg);
    // Runs before the argument check, so slots from an earlier result are hidden even when the
    // argument is missing or of another type.
    SetEmpty();
    if (arg is GachaResultArgument) {
      GachaResultArgument typeArg = (GachaResultArgument)arg;
      gachaId = typeArg.GachaId;
      if (animationCoroutine == null) {
        animationCoroutine = StartCoroutine(ResultAnimation(typeArg));
      }
    }
  }

  public override void ContentDeactive(ContentTypes nextContent) {
    if (animationCoroutine != null) {
      StopCoroutine(animationCoroutine);
    }
    // Cleared even if no coroutine was running, so the next ContentActive can start a fresh
    // animation.
    animationCoroutine = null;
    base.ContentDeactive(nextContent);
  }

  public override void ContentCooperation(ContentsArgument arg = null) {
    base.ContentCooperation(arg);
    // Only this argument type releases the wait loop in ResultAnimation; other arguments leave
    // effectStop unchanged.
    if (arg is GachaOpenEffectArgument) {
      effectStop = false;
    }
  }

  public override ContentsArgument ReturnContentsArgument() {
    GachaDetailArgument retArg = null;
    // Returns null when there is no gacha id; otherwise the argument carries this content as
    // sender and the stored gacha id.
    if (gachaId != null) {
      retArg = new GachaDetailArgument();
      retArg.Sender = this.contentType;
      retArg.GachaId = gachaId.Value;
    }
    return retArg;
  }
  #endregion

  public void ConfirmButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    if (gachaId != null) {
      // If DataManager still reports the gacha id, the previous content is restored; a missing id
      // and a null gacha id both lead to the gacha main screen.
      if (Singleton<DataManager>.Instance.ExitsGachaId(gachaId.Value)) {
        Singleton<ContentsManager>.Instance.ReturnContents();
      } else {
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.GachaMain);
      }
    } else {
      Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.GachaMain);
    }
  }

  public void IconTapped(long uniqueId) {
    LongPressIcon(uniqueId);
  }

  public void LongPressIcon(long uniqueId) {
    if (isAnimation) {
      return;
    }
    // An id of -1 is ignored, as is any tap while isAnimation is true; otherwise a SlammerDetail
    // modal opens by unique id, with UnitId left null.
    if (uniqueId == -1) {
      return;
    }
    Singleton<NLSoundManager>.Instance.SEButtonPlay();

    SlammerDetailArgument arg = new SlammerDetailArgument();
    arg.UnitUniqueId = uniqueId;
    arg.UnitId = null;
    arg.Sender = ContentType;

    Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, arg);
  }

  #region Private Method
  /// <summary>
  /// Resets to the blank state: no gacha id, no confirm button, all ten icons hidden and all ten
  /// capsules deactivated.
  /// </summary>
  protected void SetEmpty() {
    gachaId = null;
    confirmButton.SetActive(false);
    getSlammer1.Hide();
    getSlammer2.Hide();
    getSlammer3.Hide();
    getSlammer4.Hide();
    getSlammer5.Hide();
    getSlammer6.Hide();
    getSlammer7.Hide();
    getSlammer8.Hide();
    getSlammer9.Hide();
    getSlammer10.Hide();
    capsule1.gameObject.SetActive(false);
    capsule2.gameObject.SetActive(false);
    capsule3.gameObject.SetActive(false);
    capsule4.gameObject.SetActive(false);
    capsule5.gameObject.SetActive(false);
    capsule6.gameObject.SetActive(false);
    capsule7.gameObject.SetActive(false);
    capsule8.gameObject.SetActive(false);
    capsule9.gameObject.SetActive(false);
    capsule10.gameObject.SetActive(false);
  }

  /// <summary>
  /// Maps a 1-based slot number to its field; 1 gives getSlammer1, 10 gives getSlammer10, and any
  /// other value gives null, which callers skip.
  /// </summary>
  protected SlammerIconController GetSlammerIconOfIndex(int index) {
    SlammerIconController targetSlammer = null;
    switch (index) {
      case 1:
        targetSlammer = getSlammer1;
        break;
      case 2:
        targetSlammer = getSlammer2;
        break;
      case 3:
        targetSlammer = getSlammer3;
        break;
      case 4:
        targetSlammer = getSlammer4;
        break;
      case 5:
        targetSlammer = getSlammer5;
        break;
      case 6:
        targetSlammer = getSlammer6;
        break;
      case 7:
        targetSlammer = getSlammer7;
        break;
      case 8:
        targetSlammer = getSlammer8;
        break;
      case 9:
        targetSlammer = getSlammer9;
        break;
      case 10:
        targetSlammer = getSlammer10;
        break;
      default:
        targetSlammer = null;
        break;
    }

    return targetSlammer;
  }

  protected Image GetCapsuleImageOfIndex(int index) {
    Image targetImage = null;
    switch (index) {
      case 1:
        targetImage = capsule1;
        break;
      case 2:
        targetImage = capsule2;
        break;
      case 3:
        targetImage = capsule3;
        break;
      case 4:
        targetImage = capsule4;
        break;
      case 5:
        targetImage = capsule5;
        break;
      case 6:
        targetImage = capsule6;
        break;
      case 7:
        targetImage = capsule7;
        break;
      case 8:
        targetImage = capsule8;
        break;
      case 9:
        targetImage = capsule9;
        break;
      case 10:
        targetImage = capsule10;
        break;
      default:
        targetImage = null;
        break;
    }

    return targetImage;
  }
  #endregion

  #region Animation
  IEnumerator ResultAnimation(GachaResultArgument gachaArgument) {
    // A null argument clears the handle before exiting, so a later activation can start the
    // animation again.
    if (gachaArgument == null) {
      animationCoroutine = null;
      yield break;
    }
    Singleton<ContentsManager>.Instance.SetUIEnable(false);

    isAnimation = true;
    confirmButton.SetActive(false);
    int index = 0;
    List<long> getUnitUniqueId = new List<long>();
    // Ids with no unit data are skipped without using a slot, so slots are numbered by found units
    // only: for [a, missing, b], a fills slot 1 and b fills slot 2. Ids past the tenth found unit
    // are still recorded, but their slot lookups return null.
    foreach (long id in gachaArgument.UnitUniqueIdList) {
      UnitData unit = Singleton<DataManager>.Instance.GetUnitDataOfId(id);
      if (unit == null) {
        continue;
      }
      index++;
      getUnitUniqueId.Add(id);
      SlammerIconController slammerIcon = GetSlammerIconOfIndex(index);
      if (slammerIcon != null) {
        slammerIcon.SetupIcon(unit, IconTextTypes.Level);
      }
      Image capsule = GetCapsuleImageOfIndex(index);
      if (capsule != null) {
        capsule.transform.localScale = Vector3.one;
        capsule.sprite = Singleton<NLResourceManager>.Instance.GetCapsuleImage(unit.UnitCharacter.CharacterParam.rarity);
        capsule.gameObject.SetActive(true);
      }
    }

    yield return new WaitForSeconds(0.5f);

    // Restarts at 1 so the numbering matches the first loop, because getUnitUniqueId holds only
    // the found ids in the same order.
    index = 1;
    foreach (long id in getUnitUniqueId) {
      Image capsule = GetCapsuleImageOfIndex(index);
      SlammerIconController slammerIcon = GetSlammerIconOfIndex(index);
      // This skip also bypasses index++, so once the index passes 10 the remaining ids are all
      // skipped.
      if (capsule == null || slammerIcon == null) {
        continue;
      }

      yield return new WaitForSeconds(0.3f);

      // Six one-frame steps shrink the capsule to 0.85, 0.70, 0.55, 0.40, 0.25 and then 0.10 of
      // its size.
      for (int wave = 1; 6 >= wave; wave++) {
        float scale = 1 - wave * 0.15f;
        capsule.transform.localScale = new Vector3(scale, scale, scale);
        yield return new WaitForEndOfFrame();
      }
      capsule.transform.localScale = Vector3.one;
      capsule.gameObject.SetActive(false);
      // The particle is placed at the capsule's local position, which assumes the capsule and the
      // particle canvas share a coordinate frame.
      GenerateOpenParticle(capsule.transform.localPosition);
      yield return new WaitForSeconds(0.2f);

      // Only ids in NewGetUnitList pause here for the open-effect modal; other units go straight
      // to showing their icon.
      if (gachaArgument.NewGetUnitList.Contains(id)) {
        effectStop = true;
        GachaOpenEffectArgument openArgument = new GachaOpenEffectArgument();
        openArgument.Sender = this.ContentType;
        openArgument.UnitUniqueId = id;
        Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.GachaOpenEffect, openArgument);
        while (effectStop) {
          yield return new WaitForEndOfFrame();
        }
      }
      capsule.gameObject.SetActive(false);
      slammerIcon.Show();
      index++;
    }

    // Runs only if the coroutine reaches its end, restoring input, clearing the flag and handle,
    // and showing the confirm button.
    Singleton<ContentsManager>.Instance.SetUIEnable(true);
    isAnimation = false;
    animationCoroutine = null;
    confirmButton.SetActive(true);
  }

  /// <summary>
  /// Instantiates the effect prefab under frontParticleCanvas at unit scale, 40 units below the
  /// given position, keeping the prefab's own z.
  /// </summary>
  GameObject GenerateOpenParticle(Vector3 pos) {
    GameObject particleObj = (GameObject)GameObject.Instantiate(capsuleOpenEffect);
    particleObj.transform.SetParent(frontParticleCanvas.transform);
    particleObj.transform.localScale = Vector3.one;
    particleObj.transform.localPosition = new Vector3(pos.x, pos.y - 40, capsuleOpenEffect.transform.localPosition.z);
    return particleObj;
  }
  #endregion
}
