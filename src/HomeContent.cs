/*
 * Drives the home screen. The selected deck's front unit is shown in a character panel and a
 * status panel, with sprites and colours tinted by attribute. rotationScroll reports which of
 * three deck slots is in front, and a long press opens deck editing. A repeating timer cycles the
 * pick-up banner, and a tap follows the banner currently shown. Start sizes the panels to the
 * screen's aspect ratio; activation refreshes everything and deactivation blanks it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ピックアップバナーデータ
/// </summary>
public class PickUpBannerData {
  public bool IsEventQuest;
  public bool IsRareGacha;
  public int Id;
  public Sprite BannerImage;

  /// <summary>
  /// Each factory sets exactly one of the two flags; PickUpBannerTapped checks IsEventQuest before
  /// IsRareGacha, and Id holds an event id or a gacha group id to match.
  /// </summary>
  public PickUpBannerData(bool isEvent, bool isGacha, int id, Sprite bannerSprite) {
    IsEventQuest = isEvent;
    IsRareGacha = isGacha;
    Id = id;
    BannerImage = bannerSprite;
  }

  public static PickUpBannerData CreatePickUpEventBannerData(int eventId, Sprite bannerImage) {
    PickUpBannerData data = new PickUpBannerData(true, false, eventId, bannerImage);
    return data;
  }

  public static PickUpBannerData CreatePickUpGachaBannerData(int gachaGroupId, Sprite bannerImage) {
    PickUpBannerData data = new PickUpBannerData(false, true, gachaGroupId, bannerImage);
    return data;
  }
}

public class HomeContent : NLContents {
  #region SerializeField
  //Common
  [SerializeField] private Image BackGroundImage;
  [SerializeField] private Sprite HomeSprite;
  [SerializeField] private Material BackGroundMaterial;
  [SerializeField] private GameObject MainCharacterPanel;
  [SerializeField] private GameObject MainStatusPanel;

  //CharacterPanel
  [SerializeField] private Image MainCharacterPanelImage;
  [SerializeField] private Image MainCharacterFrameImage;
  [SerializeField] private Image StatusPanelImage;
  [SerializeField] private Image MainBackground;
  [SerializeField] private Image TypeImage;
  [SerializeField] private Image AttributeImage;
  [SerializeField] private Image MainImage;
  [SerializeField] private Image Sub1Image;
  [SerializeField] private Image Sub2Image;
  [SerializeField] private Text LevelText;
  [SerializeField] private Text NameText;
  [SerializeField] private RareText RareScript;

  //Other
  [SerializeField] private GameObject CountObject;
  [SerializeField] private Text CountText;
  [SerializeField] private RotationScroll rotationScroll;
  [SerializeField] private Image pickUpBanner;

  //Status
  [SerializeField] private Text HpText;
  [SerializeField] private Text AttackText;
  [SerializeField] private Text HealText;
  [SerializeField] private Text AddHpText;
  [SerializeField] private Text AddAttackText;
  [SerializeField] private Text AddHealText;

  //Sprite
  [SerializeField] private Sprite CharacterPanelGenbuSprite;
  [SerializeField] private Sprite CharacterPanelByakkoSprite;
  [SerializeField] private Sprite CharacterPanelSeiryuSprite;
  [SerializeField] private Sprite CharacterPanelSuzakuSprite;
  [SerializeField] private Sprite StatusPanelGenbuSprite;
  [SerializeField] private Sprite StatusPanelByakkoSprite;
  [SerializeField] private Sprite StatusPanelSeiryuSprite;
  [SerializeField] private Sprite StatusPanelSuzakuSprite;
  #endregion

  /// <summary>
  /// バナー画像インデックス
  /// </summary>
  private int bannerIndex = 0;

  /// <summary>
  /// 現在表示中のバナーインデックス
  /// </summary>
  private int currentBannerIndex = 0;

  /// <summary>
  /// スラマー青色
  /// </summary>
  private Color buleColor = new Color(0f, 0.5647059f, 1f);

  private void Start() {
    // The handlers are attached once here in Start, not in ContentActive, so they persist across
    // activations.
    rotationScroll.eventHandler += ChangeCharacter;
    rotationScroll.longPressHandler += LongPressCharacter;

    //3.5秒おきにイベントバナー更新処理呼び出し
    InvokeRepeating("BlinkImage", 0, 3.5f);

    // The background image is enabled only when DataManager supplies a sprite, so a null sprite
    // never draws.
    MainBackground.enabled = Singleton<DataManager>.Instance.MainHomeCharacterBackSprite != null;
    MainBackground.sprite = Singleton<DataManager>.Instance.MainHomeCharacterBackSprite;

    // Width divided by height, so a portrait 9:16 screen gives 0.5625. At or below 0.565 the scale
    // is 1, and at or above 0.745 it is 0.6.
    float screenRate = (float)Screen.width / (float)Screen.height;
    //16:9 or iPhone5以下
    if (screenRate <= 0.565f) {
      MainCharacterPanel.transform.localScale = Vector3.one;
      MainStatusPanel.transform.localScale = Vector3.one;
    }
    else if (screenRate >= 0.745f) {
      MainCharacterPanel.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
      MainStatusPanel.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
    }
    //その間
    else {
      // In between, for example a ratio of 0.65 gives 1 − 0.0875 × 0.4 / 0.65 ≈ 0.946; the result
      // is then clamped to the range 0.6 to 1.
      float scale = 1f - (screenRate - 0.5625f) * 0.4f * 1f / screenRate;
      scale = Mathf.Max(0.6f, scale);
      scale = Mathf.Min(1f, scale);
      MainCharacterPanel.transform.localScale = new Vector3(scale, scale, 1f);
      MainStatusPanel.transform.localScale = new Vector3(scale, scale, 1f);
    }
  }

  /// <summary>
  /// Called by rotationScroll with the front slot number: 0 to 2 select Unit1 to Unit3, and
  /// anything else hides both panels. With no selected deck the screen is left unchanged.
  /// </summary>
  public void ChangeCharacter(int id) {
    UnitDeckData unitDeck = Singleton<DataManager>.Instance.GetSelectedUnitDeck();
    if (unitDeck == null) {
      return;
    }

    switch (id) {
      case 0:
        SetCharacterStatus(unitDeck.Unit1);
        break;
      case 1:
        SetCharacterStatus(unitDeck.Unit2);
        break;
      case 2:
        SetCharacterStatus(unitDeck.Unit3);
        break;
      default:
        MainStatusPanel.SetActive(false);
        MainCharacterPanel.SetActive(false);
        break;
    }
  }

  /// <summary>
  /// 長押しスロット遷移
  /// </summary>
  public void LongPressCharacter() {
    Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.DeckEdit);
  }

  #region implemented abstract members of NLContents

  public override void ContentActive(ContentsArgument arg = null) {
    base.ContentActive(arg);
    // The scroll is reset before SetUI, so SetUI reads NowFrontImageNo after the reset.
    rotationScroll.ResetRotationPos();
    SetUI();
  }

  public override void ContentDeactive(ContentTypes nextContent) {
    SetEmpty();
    base.ContentDeactive(nextContent);
  }
  #endregion

  public void InfomationButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    Singleton<UIModalManager>.Instance.ShowInformationView();
  }

  public void PresentListButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.PresentList);
  }

  public void MissionListButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.MissionList);
  }

  public void QuestButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.QuestArea);
  }
  public void EventQuestButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.EventList);
  }

  /// <summary>
  /// ピックアップバナーをタップしたときの処理
  /// </summary>
  public void PickUpBannerTapped() {
    // Uses currentBannerIndex, which BlinkImage sets to the banner on screen. The bounds check
    // covers a list that shrank after the last rotation, and no button sound is played here.
    if (Singleton<DataManager>.Instance.PickUpBannerList.Count == 0) {
      return;
    }

    if(currentBannerIndex < Singleton<DataManager>.Instance.PickUpBannerList.Count) {
      PickUpBannerData data = Singleton<DataManager>.Instance.PickUpBannerList[currentBannerIndex];
      if (data != null) {
        if (data.IsEventQuest) {
          // Event banners open the event quest list with the event id and banner image; gacha
          // banners open the gacha main screen with no argument.
          QuestListArgument questListArgument = new QuestListArgument();
          questListArgument.Sender = this.contentType;
          questListArgument.EventId = data.Id;
          questListArgument.EventBannerImage = data.BannerImage;
          Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.EventQuestList, (ContentsArgument)questListArgument);
        } else if (data.IsRareGacha) {
          Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.GachaMain);
        }
      }
    }
  }

  public void CommunityButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    LobiCommunityBridge.officialCommunityHandler();
  }

  #region Private Method
  protected void SetUI() {
    //プレゼントボックスカウント数取得
    int presentCount = Singleton<DataManager>.Instance.GetPresentCount();
    // The badge hides when the count is zero, though the text is still updated.
    CountObject.SetActive(presentCount > 0);
    CountText.text = presentCount.ToString();

    UnitDeckData unitDeck = Singleton<DataManager>.Instance.GetSelectedUnitDeck();
    if (unitDeck == null) {
      SetEmpty();
      return;
    }

    // An empty first slot hides both panels, whatever slot the scroll has in front.
    if (unitDeck.Unit1 == null) {
      MainStatusPanel.SetActive(false);
      MainCharacterPanel.SetActive(false);
    } else {
      // Same slot mapping as ChangeCharacter.
      switch (rotationScroll.NowFrontImageNo) {
        case 0:
          SetCharacterStatus(unitDeck.Unit1);
          break;
        case 1:
          SetCharacterStatus(unitDeck.Unit2);
          break;
        case 2:
          SetCharacterStatus(unitDeck.Unit3);
          break;
        default:
          MainStatusPanel.SetActive(false);
          MainCharacterPanel.SetActive(false);
          break;
      }
    }

    // Each character image is enabled only when its sprite is non-null, so an empty slot draws
    // nothing.
    if (Singleton<DataManager>.Instance.MainCharacterSprite == null) {
      MainImage.sprite = null;
      MainImage.enabled = false;
    } else {
      MainImage.sprite = Singleton<DataManager>.Instance.MainCharacterSprite;
      MainImage.enabled = true;
    }

    if (Singleton<DataManager>.Instance.Sub1CharacterSprite == null) {
      Sub1Image.sprite = null;
      Sub1Image.enabled = false;
    } else {
      Sub1Image.sprite = Singleton<DataManager>.Instance.Sub1CharacterSprite;
      Sub1Image.enabled = true;
    }
    if (Singleton<DataManager>.Instance.Sub2CharacterSprite == null) {
      Sub2Image.sprite = null;
      Sub2Image.enabled = false;
    } else {
      Sub2Image.sprite = Singleton<DataManager>.Instance.Sub2CharacterSprite;
      Sub2Image.enabled = true;

    }
  }

  protected void SetCharacterStatus(UnitData unit) {
    // A null unit, such as an empty second or third slot, hides both panels instead of showing
    // stale values.
    if (unit == null) {
      MainCharacterPanel.SetActive(false);
      MainStatusPanel.SetActive(false);
      return;
    }

    TypeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage(unit.UnitCharacter.TypeParam.type_id);
    AttributeImage.sprite = Singleton<NLResourceManager>.Instance.GetAttributeIconImage((int)unit.UnitCharacter.CharacterParam.attribute);

    // A maxed unit shows the text MAX in cyan; otherwise the numeric level is shown in white.
    if (unit.IsLevelMax()) {
      LevelText.text = "MAX";
      LevelText.color = Color.cyan;
    } else {
      LevelText.text = unit.Level.ToString();
      LevelText.color = Color.white;
    }

    NameText.text = unit.UnitCharacter.CharacterParam.name;
    RareScript.Rare = (int)unit.UnitCharacter.CharacterParam.rarity;

    // "N0" formats with group separators and no decimals, so 12345 becomes 12,345 under a
    // comma-grouping culture.
    HpText.text = unit.Hp.ToString("N0");
    AttackText.text = unit.Attack.ToString("N0");
    HealText.text = unit.Heal.ToString("N0");

    // Bonus texts appear only when positive, for example +50. Zero or negative values leave them
    // blank.
    AddHpText.text = unit.HpAdd > 0 ? string.Format("+{0}", unit.HpAdd) : string.Empty;
    AddAttackText.text = unit.AttackAdd > 0 ? string.Format("+{0}", unit.AttackAdd) : string.Empty;
    AddHealText.text = unit.HealAdd > 0 ? string.Format("+{0}", unit.HealAdd) : string.Empty;

    //属性ごとの色
    switch (unit.UnitCharacter.CharacterParam.attribute) {
      case UnitAttribute.GENBU:
        MainCharacterPanelImage.sprite = CharacterPanelGenbuSprite;
        StatusPanelImage.sprite = StatusPanelGenbuSprite;
        MainCharacterFrameImage.color = Color.green;
        BackGroundMaterial.SetColor("_EmisColor", Color.green);
        break;
      case UnitAttribute.BYAKKO:
        MainCharacterPanelImage.sprite = CharacterPanelByakkoSprite;
        StatusPanelImage.sprite = StatusPanelByakkoSprite;
        MainCharacterFrameImage.color = Color.yellow;
        BackGroundMaterial.SetColor("_EmisColor", Color.yellow);
        break;
      case UnitAttribute.SEIRYU:
        MainCharacterPanelImage.sprite = CharacterPanelSeiryuSprite;
        StatusPanelImage.sprite = StatusPanelSeiryuSprite;
        MainCharacterFrameImage.color = buleColor;
        BackGroundMaterial.SetColor("_EmisColor", buleColor);
        break;
      case UnitAttribute.SUZAKU:
        MainCharacterPanelImage.sprite = CharacterPanelSuzakuSprite;
        StatusPanelImage.sprite = StatusPanelSuzakuSprite;
        MainCharacterFrameImage.color = Color.red;
        BackGroundMaterial.SetColor("_EmisColor", Color.red);
        break;
    }

    //表示処理
    MainCharacterPanel.SetActive(true);
    MainStatusPanel.SetActive(true);
  }

  /// <summary>
  /// Hides both panels and clears all three character images. The pick-up banner and present badge
  /// are left as they are.
  /// </summary>
  protected void SetEmpty() {
    MainCharacterPanel.SetActive(false);
    MainStatusPanel.SetActive(false);
    MainImage.sprite = null;
    Sub1Image.sprite = null;
    Sub2Image.sprite = null;
    MainImage.enabled = false;
    Sub1Image.enabled = false;
    Sub2Image.enabled = false;
  }

  /// <summary>
  /// ピックアップバナーを切り替える
  /// </summary>
  private void BlinkImage() {
    // Wraps bannerIndex to 0 once it passes the end, records the shown index for taps, then
    // advances. With three banners the order is 0, 1, 2, 0 and so on; an empty list hides the
    // banner.
    if (Singleton<DataManager>.Instance.PickUpBannerList.Count > 0) {
      pickUpBanner.gameObject.SetActive(true);

      if (bannerIndex >= Singleton<DataManager>.Instance.PickUpBannerList.Count) {
        bannerIndex = 0;
      }
      currentBannerIndex = bannerIndex;
      pickUpBanner.sprite = Singleton<DataManager>.Instance.PickUpBannerList[currentBannerIndex].BannerImage;
      bannerIndex++;
    } else {
      pickUpBanner.sprite = null;
      pickUpBanner.gameObject.SetActive(false);
    }
  }

  #endregion
}
