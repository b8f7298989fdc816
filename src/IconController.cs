/*
 * Shows one unit as a tappable icon. SetupIcon fills the id fields, bottom text, portrait and
 * badges from a UnitIconData, and Update redraws the disabled state and badges whenever the data's
 * IsUpdate flag is set. SetEmpty marks the slot as unused with ids of -1 and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconController : ScrollLongPressButton {
    [SerializeField]
    private GameObject deckMemberIcon;

    [SerializeField]
    private GameObject lockIcon;

    [SerializeField]
    private GameObject selectNumber;

    [SerializeField]
    private Text selectNumberText;

    protected UnitIconData unitData = null;

    public void Deactivate()
    {
    }

    public void SetEmpty()
    {
        id = -1;
        id_int = -1;
        tapDisabled = false;
        pressed = false;
        tapped = false;
        bottomText.text = string.Empty;
        unitData = null;

        SetEnableControl(false);
    }

    public void SetupIcon(UnitIconData data, IconTextTypes iconTextType = IconTextTypes.Level)
    {
        // The object is activated first; null data then falls through to SetEmpty, which hides it
        // again.
        SetEnableControl(true);

        unitData = data;

        if (unitData == null)
        {
            SetEmpty();
            return;
        }

        // id takes the unit's unique id and id_int takes the unit id; the Id text mode shows the
        // unique id.
        id = unitData.Unit.UnitUniqueID;
        id_int = unitData.Unit.UnitID;

        switch (iconTextType)
        {
            case IconTextTypes.Id:
                bottomText.text = id.ToString();
                break;
            case IconTextTypes.Level:
                bottomText.text = string.Format("Lv.{0}", unitData.Unit.IsLevelMax() ? "MAX" : unitData.Unit.Level.ToString());
                break;
            case IconTextTypes.Hp:
                bottomText.text = unitData.Unit.TotalHp.ToString();
                break;
            case IconTextTypes.Attack:
                bottomText.text = unitData.Unit.TotalAttack.ToString();
                break;
            case IconTextTypes.Heal:
                bottomText.text = unitData.Unit.TotalHeal.ToString();
                break;
            case IconTextTypes.Ambition:
                bottomText.text = unitData.Unit.Ambition.ToString();
                break;
            case IconTextTypes.Rare:
                bottomText.text = unitData.Unit.UnitCharacter.CharacterParam.rarity.ToString();
                break;

            // Any unlisted text type falls back to the level text, where a maxed unit shows
            // "Lv.MAX" instead of its number.
            default:
                // Level
                bottomText.text = string.Format("Lv.{0}", unitData.Unit.IsLevelMax() ? "MAX" : unitData.Unit.Level.ToString());
                break;
        }

        var charaId = unitData.Unit.UnitCharacter.CharacterParam.character_id;
        iconImage.sprite = NLResourceManager.Instance.GetSlammerIcon(charaId);

        // On setup, as in Update, SelectOver disables only icons that do not already have a
        // select number, so selected icons stay tappable.
        tapDisabled = unitData.Disable || (unitData.SelectOver && !unitData.SelectNumber.HasValue);
        iconImage.color = tapDisabled ? Color.gray : Color.white;
        iconButton.interactable = !tapDisabled;

        deckMemberIcon.SetActive(unitData.IsDeckMember);
        lockIcon.SetActive(unitData.Unit.Locked);
        // When no select number is set, Nullable ToString gives an empty string, and the badge is
        // hidden anyway.
        selectNumberText.text = unitData.SelectNumber.ToString();
        selectNumber.SetActive(unitData.SelectNumber.HasValue);
    }

    private void SetEnableControl(bool enable)
    {
        gameObject.SetActive(enable);
    }

    protected override void Update()
    {
        base.Update();

        if(unitData == null)
        {
            return;
        }

        // The icon is redrawn only when the data's IsUpdate flag is set, and the flag is then
        // cleared, so each change is applied once rather than every frame.
        if (!unitData.IsUpdate)
        {
            return;
        }

        // This is the same rule as in SetupIcon: a disabled icon is greyed out and its button made
        // non-interactable.
        tapDisabled = unitData.Disable || (unitData.SelectOver && !unitData.SelectNumber.HasValue);
        iconImage.color = tapDisabled ? Color.gray : Color.white;
        iconButton.interactable = !tapDisabled;

        deckMemberIcon.SetActive(unitData.IsDeckMember);
        lockIcon.SetActive(unitData.Unit.Locked);
        selectNumberText.text = unitData.SelectNumber.ToString();
        selectNumber.SetActive(unitData.SelectNumber.HasValue);

        unitData.IsUpdate = false;
    }
}
