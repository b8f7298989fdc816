/*
 * Shows the evolution screen for one owned unit and carries out the evolution. ContentActive
 * resolves the base unit from the argument, finds its evolution recipe, fills the before and after
 * texts and icons, and picks material units for up to five recipe slots. For each slot it takes
 * the lowest-level, then lowest-ambition owned units of the required character that are unlocked,
 * outside any deck and not the base, and collects them all in materialUnits. SetConfirmButton then
 * enables or blocks the confirm button using the material check, the base's level and the player's
 * money. Confirming opens a dialog whose OK starts the Evolution coroutine, which sends the
 * request, applies the returned unit, money, lock, collection and deck changes to DataManager, and
 * opens the result content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class EvolutionContent : NLContents {

    /// <summary>
    /// Icon of the base unit, set up with its level text; SetEmpty clears it at the start of each
    /// visit.
    /// </summary>
    [SerializeField]
    private SlammerIconController baseUnitIcon;

    /// <summary>
    /// Shows the character the base becomes, built from character data rather than an owned unit.
    /// </summary>
    [SerializeField]
    private EvolutionIconController evolutionUnitIcon;

    /// <summary>
    /// Material icons 1 to 5 map one-to-one to the recipe's character_id1..5 and character_cnt1..5
    /// slots; each stays hidden unless its slot has a positive count and a known character.
    /// </summary>
    [SerializeField]
    private EvolutionIconController materialUnitIcon1;

    [SerializeField]
    private EvolutionIconController materialUnitIcon2;

    [SerializeField]
    private EvolutionIconController materialUnitIcon3;

    [SerializeField]
    private EvolutionIconController materialUnitIcon4;

    [SerializeField]
    private EvolutionIconController materialUnitIcon5;

    [SerializeField]
    private Text baseNameText;

    /// <summary>
    /// Shows the recipe cost, the same amount checked against the player's money and sent with the
    /// request.
    /// </summary>
    [SerializeField]
    private Text totalPriceText;

    /// <summary>
    /// Status line written by SetConfirmButton: red for a blocking reason, white when evolution is
    /// allowed.
    /// </summary>
    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Text typeText;

    [SerializeField]
    private Image typeImage;

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Text afterTypeText;

    [SerializeField]
    private Image afterTypeImage;

    /// <summary>
    /// These three show the evolved character's minimum stats; the three Add texts below show the
    /// base unit's bonuses.
    /// </summary>
    [SerializeField]
    private Text hpText;

    [SerializeField]
    private Text attackText;

    [SerializeField]
    private Text healText;

    [SerializeField]
    private Text hpAddText;

    [SerializeField]
    private Text attackAddText;

    [SerializeField]
    private Text healAddText;

    [SerializeField]
    private Text ambitionText;

    /// <summary>
    /// Disabled by SetEmpty and enabled only by SetConfirmButton once every check passes.
    /// </summary>
    [SerializeField]
    private Button confirmButton;

    //--------------------------------------

    private Entity_EvolutionMaster.Param evolutionData;

    /// <summary>
    /// Owned unit being evolved, resolved from the argument's unique id; set to null after a
    /// successful evolution.
    /// </summary>
    private UnitData baseUnit;

    /// <summary>
    /// Character data of the evolution target, looked up by the recipe's evolution_id.
    /// </summary>
    private UnitCharacterData evolutionUnit;

    /// <summary>
    /// Character data for each material slot; null when the slot is unused or its character id is
    /// unknown.
    /// </summary>
    private UnitCharacterData materialUnit1;

    private UnitCharacterData materialUnit2;

    private UnitCharacterData materialUnit3;

    private UnitCharacterData materialUnit4;

    private UnitCharacterData materialUnit5;

    /// <summary>
    /// Owned units chosen as materials across all slots, in slot order. Their unique ids are sent
    /// in the request and their count appears in the confirm dialog. ContentActive only appends to
    /// it; it is emptied in ContentDeactive and after a successful evolution.
    /// </summary>
    private List<UnitData> materialUnits = new List<UnitData>();

    /// <summary>
    /// Argument that opened this content, handed back by ReturnContentsArgument.
    /// </summary>
    private SlammerEvolutionArgument evolutionArgument;

    /// <summary>
    /// True only when every used slot found its character and exactly the required number of usable
    /// units.
    /// </summary>
    private bool isMaterialValid;

    /// <summary>
    /// Blocks a second Evolution coroutine while one runs; it is reset on failures that keep the
    /// user on this screen.
    /// </summary>
    private bool isEvolution;
    //--------------------------------------

    public EvolutionContent() {
    }

    /// <summary>
    /// Rebuilds the whole screen from the argument. Early returns keep the blank state from
    /// SetEmpty, and SetConfirmButton is not reached, so a missing base unit, recipe or evolved
    /// character leaves the screen empty with confirm disabled.
    /// </summary>
    public override void ContentActive(ContentsArgument arg = null) {
        base.ContentActive(arg);
        // Reset the guard so a fresh visit can confirm again.
        isEvolution = false;
        // 初期化  
        this.isMaterialValid = false;
        // Clear every text, sprite and icon first so nothing from an earlier base remains after an
        // early return.
        this.SetEmpty();

        // A null argument or any other argument type leaves the screen blank.
        if (arg is SlammerEvolutionArgument) {
            evolutionArgument = (SlammerEvolutionArgument)arg;
            // ベース素材表示  
            this.baseUnit = Singleton<DataManager>.Instance.GetUnitDataOfId(evolutionArgument.BaseUnitUniqueId);
            if (this.baseUnit == null) {
                return;
            }

            this.baseUnitIcon.SetupIcon(this.baseUnit, IconTextTypes.Level);
            this.baseNameText.text = this.baseUnit.UnitCharacter.CharacterParam.name;

            // The type text and icon here describe the base before evolution; the afterType ones
            // below describe the evolved character.
            this.typeText.text = this.baseUnit.UnitCharacter.TypeParam.name;
            this.typeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage(this.baseUnit.UnitCharacter.TypeParam.type_id);

            // 進化データを探す  
            this.evolutionData = Singleton<DataManager>.Instance.GetEvolutionValueOfBaseId(this.baseUnit.UnitID);
            // The base has no recipe, so stop with the button disabled.
            if (this.evolutionData == null) {
                return;
            }
            // evolution_id names the target character and is looked up as character data, not as
            // an owned unit.
            this.evolutionUnit = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(this.evolutionData.evolution_id);
            if (this.evolutionUnit == null) {
                return;
            }

            // 進化素材表示  
            this.evolutionUnitIcon.SetupIcon(this.evolutionUnit);
            this.nameText.text = this.evolutionUnit.CharacterParam.name;
            this.afterTypeText.text = this.evolutionUnit.TypeParam.name;
            this.afterTypeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage(this.evolutionUnit.TypeParam.type_id);
            // The evolved character's minimum stats are shown as its starting values.
            this.hpText.text = this.evolutionUnit.UnitParam.hp_min.ToString();
            this.attackText.text = this.evolutionUnit.UnitParam.atk_min.ToString();
            this.healText.text = this.evolutionUnit.UnitParam.heal_min.ToString();

            // Each bonus is shown as "+N" only when positive; for example HpAdd 12 shows "+12",
            // while 0 leaves the text empty from SetEmpty.
            if (this.baseUnit.HpAdd > 0) {
                this.hpAddText.text = string.Format("+{0}", this.baseUnit.HpAdd);
            }

            if (this.baseUnit.AttackAdd > 0) {
                this.attackAddText.text = string.Format("+{0}", this.baseUnit.AttackAdd);
            }

            if (this.baseUnit.HealAdd > 0) {
                this.healAddText.text = string.Format("+{0}", this.baseUnit.HealAdd);
            }
            this.ambitionText.text = this.baseUnit.Ambition.ToString();

            this.totalPriceText.text = this.evolutionData.cost.ToString();

            // 素材表示  
            this.isMaterialValid = true;
            // The flag starts true, and each slot can only set it false, either directly or
            // through the && below.
            this.materialUnit1 = null;

            // Reused by all five slots: list holds every owned unit of the slot's character, and
            // unitList holds the materials picked from it.
            List<UnitData> list;
            List<UnitData> unitList;
            // A count of zero or less marks the slot as unused. Its icon stays hidden and it adds
            // no materials.
            if (this.evolutionData.character_cnt1 > 0) {
                this.materialUnit1 = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(this.evolutionData.character_id1);
                // An unknown character id makes the recipe unmet, and the slot's icon stays
                // hidden.
                if (this.materialUnit1 == null) {
                    this.isMaterialValid = false;
                } else {
                    list = Singleton<DataManager>.Instance.GetUnitDataOfUnitId(this.evolutionData.character_id1);
                    // Usable materials are unlocked, outside any deck and not the base itself.
                    // They are sorted by Level, then Ambition, and capped at the required count.
                    // For example, needing 2 with usable units at levels 5, 1 and 3 picks the
                    // level 1 and 3 units. With only one usable unit, unitList has one entry and
                    // the check below fails.
                    unitList = 
                        list.Where(x => !x.Locked && !Singleton<DataManager>.Instance.IsDeckMember(x.UnitUniqueID) && x.UnitUniqueID != this.baseUnit.UnitUniqueID)
                        .OrderBy(x => x.Level)
                        .ThenBy(x => x.Ambition)
                        .ToList()
                        .Take(this.evolutionData.character_cnt1)
                        .ToList();

                    this.materialUnitIcon1.Show();
                    // The icon receives this slot's total owned count, the picked count and the
                    // required count.
                    this.materialUnitIcon1.SetupIcon(this.materialUnit1, list.Count, unitList.Count, this.evolutionData.character_cnt1);
                    // Take cannot return more than the count, so having too few usable units is
                    // the only way this slot fails.
                    this.isMaterialValid = this.isMaterialValid && unitList.Count == this.evolutionData.character_cnt1;
                    // Picked units join the shared list even when the slot falls short.
                    this.materialUnits.AddRange(unitList);
                }
            }

            // Slots 2 to 5 repeat slot 1, each with its own id, count, icon and character field.
            this.materialUnit2 = null;
            if (this.evolutionData.character_cnt2 > 0) {
                this.materialUnit2 = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(this.evolutionData.character_id2);
                if (this.materialUnit2 == null) {
                    this.isMaterialValid = false;
                } else {
                    list = Singleton<DataManager>.Instance.GetUnitDataOfUnitId(this.evolutionData.character_id2);
                    unitList =
                        list.Where(x => !x.Locked && !Singleton<DataManager>.Instance.IsDeckMember(x.UnitUniqueID) && x.UnitUniqueID != this.baseUnit.UnitUniqueID)
                        .OrderBy(x => x.Level)
                        .ThenBy(x => x.Ambition)
                        .ToList()
                        .Take(this.evolutionData.character_cnt2)
                        .ToList();

                    this.materialUnitIcon2.Show();
                    this.materialUnitIcon2.SetupIcon(this.materialUnit2, list.Count, unitList.Count, this.evolutionData.character_cnt2);
                    this.isMaterialValid = this.isMaterialValid && unitList.Count == this.evolutionData.character_cnt2;
                    this.materialUnits.AddRange(unitList);
                }
            }

            this.materialUnit3 = null;
            if (this.evolutionData.character_cnt3 > 0) {
                this.materialUnit3 = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(this.evolutionData.character_id3);
                if (this.materialUnit3 == null) {
                    this.isMaterialValid = false;
                } else {
                    list = Singleton<DataManager>.Instance.GetUnitDataOfUnitId(this.evolutionData.character_id3);
                    unitList =
                        list.Where(x => !x.Locked && !Singleton<DataManager>.Instance.IsDeckMember(x.UnitUniqueID) && x.UnitUniqueID != this.baseUnit.UnitUniqueID)
                        .OrderBy(x => x.Level)
                        .ThenBy(x => x.Ambition)
                        .ToList()
                        .Take(this.evolutionData.character_cnt3)
                        .ToList();

                    this.materialUnitIcon3.Show();
                    this.materialUnitIcon3.SetupIcon(this.materialUnit3, list.Count, unitList.Count, this.evolutionData.character_cnt3);
                    this.isMaterialValid = this.isMaterialValid && unitList.Count == this.evolutionData.character_cnt3;
                    this.materialUnits.AddRange(unitList);
                }
            }

            this.materialUnit4 = null;
            if (this.evolutionData.character_cnt4 > 0) {
                this.materialUnit4 = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(this.evolutionData.character_id4);
                if (this.materialUnit4 == null) {
                    this.isMaterialValid = false;
                } else {
                    list = Singleton<DataManager>.Instance.GetUnitDataOfUnitId(this.evolutionData.character_id4);
                    unitList =
                        list.Where(x => !x.Locked && !Singleton<DataManager>.Instance.IsDeckMember(x.UnitUniqueID) && x.UnitUniqueID != this.baseUnit.UnitUniqueID)
                        .OrderBy(x => x.Level)
                        .ThenBy(x => x.Ambition)
                        .ToList()
                        .Take(this.evolutionData.character_cnt4)
                        .ToList();

                    this.materialUnitIcon4.Show();
                    this.materialUnitIcon4.SetupIcon(this.materialUnit4, list.Count, unitList.Count, this.evolutionData.character_cnt4);
                    this.isMaterialValid = this.isMaterialValid && unitList.Count == this.evolutionData.character_cnt4;
                    this.materialUnits.AddRange(unitList);
                }
            }

            this.materialUnit5 = null;
            if (this.evolutionData.character_cnt5 > 0) {
                this.materialUnit5 = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(this.evolutionData.character_id5);
                if (this.materialUnit5 == null) {
                    this.isMaterialValid = false;
                } else {
                    list = Singleton<DataManager>.Instance.GetUnitDataOfUnitId(this.evolutionData.character_id5);
                    unitList =
                        list.Where(x => !x.Locked && !Singleton<DataManager>.Instance.IsDeckMember(x.UnitUniqueID) && x.UnitUniqueID != this.baseUnit.UnitUniqueID)
                        .OrderBy(x => x.Level)
                        .ThenBy(x => x.Ambition)
                        .ToList()
                        .Take(this.evolutionData.character_cnt5)
                        .ToList();

                    this.materialUnitIcon5.Show();
                    this.materialUnitIcon5.SetupIcon(this.materialUnit5, list.Count, unitList.Count, this.evolutionData.character_cnt5);
                    this.isMaterialValid = this.isMaterialValid && unitList.Count == this.evolutionData.character_cnt5;
                    this.materialUnits.AddRange(unitList);
                }
            }

            // Reached only when the base, recipe and evolved character were all found.
            this.SetConfirmButton();
        }
    }

    /// <summary>
    /// ContentActive appends to materialUnits without clearing it, so this is where the list is
    /// emptied between visits. It runs before the base class handles the transition.
    /// </summary>
    public override void ContentDeactive(ContentTypes nextContent) {
        this.evolutionArgument = null;
        this.baseUnit = null;
        this.evolutionData = null;
        this.evolutionUnit = null;
        this.materialUnit1 = null;
        this.materialUnit2 = null;
        this.materialUnit3 = null;
        this.materialUnit4 = null;
        this.materialUnit5 = null;
        this.materialUnits.Clear();
        base.ContentDeactive(nextContent);
    }

    public override void ContentCooperation (ContentsArgument arg = null) {
        base.ContentCooperation(arg);
    }

    /// <summary>
    /// Gives back the argument this screen was opened with.
    /// </summary>
    public override ContentsArgument ReturnContentsArgument () {
        return this.evolutionArgument;
    }

    // ベース選択  
    public void BaseUnitTapped(long uniqueId) {
        // Tapping the base returns to the previous content, whatever uniqueId is.
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        Singleton<ContentsManager>.Instance.ReturnContents();
    }

    /// <summary>
    /// A long press opens the owned unit's detail as a modal, looked up by unique id; -1 is
    /// ignored.
    /// </summary>
    public void BaseUnitLongPressIcon(long uniqueId) {
        if (uniqueId == -1) {
            return;
        }
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        SlammerDetailArgument arg = new SlammerDetailArgument();
        arg.UnitUniqueId = uniqueId;
        arg.UnitId = null;
        arg.Sender = this.ContentType;
        Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, arg);
    }

    /// <summary>
    /// Opens the detail by character id instead of unique id, because the evolution target is not
    /// an owned unit; -1 is ignored.
    /// </summary>
    public void EvolutionIconTapped(int unitId) {
        if (unitId == -1) {
            return;
        }
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        SlammerDetailArgument arg = new SlammerDetailArgument();
        arg.UnitUniqueId = null;
        arg.UnitId = unitId;
        arg.Sender = this.ContentType;
        Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, arg);
    }

    public void EvolutiionLongPressIcon(int unitId) {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        // A long press behaves like a tap.
        this.EvolutionIconTapped(unitId);
    }

    //---------------------------------------------

    // 進化ボタン  
    public void ConfirmButtonTapped() {
        // With no recipe there is nothing to confirm.
        if (this.evolutionData == null) {
            return;
        }

        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        // 確認ダイアログ  
        NLModalWindow modal = Singleton<UIModalManager>.Instance.CreateModalWindow();
        // The dialog states the number of material units and the cost; for example, 3 materials
        // and a cost of 5000 put those two numbers into the text.
        var text = string.Format("進化に{0}個のスラマーと\n{1}Gを消費します。\n\n本当によろしいですか？", this.materialUnits.Count, this.evolutionData.cost);
        // OK starts the evolution; cancel calls an empty handler.
        modal.ShowDoubleButtonWindow(text, "進化する", "キャンセル", this.CallbackOKButtonTapped, this.CallBackNGButtonTapped);
    }

    public void CallbackOKButtonTapped() {
        // If OK fires again while the coroutine runs, the flag stops a second request.
        if (isEvolution) {
            return;
        }

        isEvolution = true;
        StartCoroutine(Evolution());
    }

    public void CallBackNGButtonTapped() {
    }

    /// <summary>
    /// Called first in ContentActive so each visit starts blank; it changes only the views, not the
    /// data fields.
    /// </summary>
    protected void SetEmpty() {
        this.baseUnitIcon.SetEmpty();
        this.evolutionUnitIcon.SetEmpty();
        this.materialUnitIcon1.Hide();
        this.materialUnitIcon2.Hide();
        this.materialUnitIcon3.Hide();
        this.materialUnitIcon4.Hide();
        this.materialUnitIcon5.Hide();
        this.baseNameText.text = string.Empty;
        this.nameText.text = string.Empty;
        this.typeText.text = string.Empty;
        this.typeImage.sprite = null;
        this.afterTypeText.text = string.Empty;
        this.afterTypeImage.sprite = null;
        this.hpText.text = string.Empty;
        this.attackText.text = string.Empty;
        this.healText.text = string.Empty;
        this.hpAddText.text = string.Empty;
        this.attackAddText.text = string.Empty;
        this.healAddText.text = string.Empty;
        this.ambitionText.text = string.Empty;
        this.totalPriceText.text = string.Empty;
        this.messageText.text = string.Empty;
        this.confirmButton.interactable = false;
    }

    /// <summary>
    /// Checks run in this order: recipe present, base present, enough materials, base at max level,
    /// enough money. The first failure writes its message in red and disables the button; only
    /// passing every check enables it with the white ready message. For example, a max-level base
    /// with enough materials but too little money shows the money shortage message.
    /// </summary>
    protected void SetConfirmButton() {
        if (this.evolutionData == null) {
            this.confirmButton.interactable = false;
            this.messageText.text = string.Empty;
            return;
        }
        if (this.baseUnit != null) {
            // 素材が足りているかを確認  
            if (!this.isMaterialValid) {
                this.confirmButton.interactable = false;
                this.messageText.text = "素材不足";
                this.messageText.color = Color.red;
                return;
            }

            if (!this.baseUnit.IsLevelMax()) {
                this.confirmButton.interactable = false;
                this.messageText.text = "レベル不足";
                this.messageText.color = Color.red;
                return;
            }
        
            // お金が足りているかを確認  
            if (!Singleton<DataManager>.Instance.IsCheckMoney(this.evolutionData.cost)) {
                this.confirmButton.interactable = false;
                this.messageText.text = "所持金不足";
                this.messageText.color = Color.red;
                return;
            }
            this.confirmButton.interactable = true;
            this.messageText.text = "進化可能";
            this.messageText.color = Color.white;
        } else {
            this.messageText.text = "ベース未選択";
            this.messageText.color = Color.red;
            this.confirmButton.interactable = false;
        }
    }

    /// <summary>
    /// Sends the evolution request and applies its result locally. It first rechecks the player id,
    /// the materials, the recipe, the base and the money when it runs, then checks version and
    /// maintenance. On success it updates DataManager and opens the result content.
    /// </summary>
    private IEnumerator Evolution() {
        if (!Singleton<DataManager>.Instance.PlayerId.HasValue ||
            !this.isMaterialValid ||
            this.evolutionData == null ||
            this.baseUnit == null ||
            !Singleton<DataManager>.Instance.IsCheckMoney(this.evolutionData.cost)) {
            // The using block disposes the window after the user dismisses it, and the reset flag
            // lets them try again.
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("パラメーター不正の為、\n進化できませんでした。", "OK"));
            }
            isEvolution = false;
            yield break;
        }

        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

        // After the nested coroutine finishes, Current holds its last yielded value, which is read
        // as the check's response.
        IEnumerator versionMaintenanceCheck = Singleton<GameManager>.Instance.VersionMaintenance();
        yield return StartCoroutine(versionMaintenanceCheck);
        VersionMaintenanceResponse vmResponse = versionMaintenanceCheck.Current as VersionMaintenanceResponse;
        // Going to the title leaves isEvolution set, since the screen is being left.
        if (vmResponse.ChangeTitleScene) {
            Singleton<UIModalManager>.Instance.StopLoading();
            StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
            yield break;
        } else if (vmResponse.IsError) {
            Singleton<UIModalManager>.Instance.StopLoading();
            isEvolution = false;
            yield break;
        }

        // The base id and material id list are kept for the removals after the request.
        var baseId = this.baseUnit.UnitUniqueID;
        var materialList = this.materialUnits.Select(x => x.UnitUniqueID).ToList();
        IEnumerator evolutionRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitEvolution(
            Singleton<DataManager>.Instance.PlayerId.Value,
            this.evolutionData.unit_evolution_id,
            baseId,
            materialList,
            this.evolutionData.cost,
            62f);

        yield return StartCoroutine(evolutionRequest);
        // The loading overlay stops before any error window opens.
        Singleton<UIModalManager>.Instance.StopLoading();

        NLResponse<UnitEvolutionResponse> unitEvolutionResponse = evolutionRequest.Current as NLResponse<UnitEvolutionResponse>;
        // The API error window is shown first. A fatal error then goes to the title. A data update
        // error runs recovery, then goes to the title or returns to the previous content. Any
        // other error resets isEvolution so the user can retry.
        if (unitEvolutionResponse.IsError) {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(unitEvolutionResponse.ErrorCode, unitEvolutionResponse.ResponseErrorCode, "Evolution"));
            }

            if (unitEvolutionResponse.IsFatalError) {
                StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
                yield break;
            } else if (HTTPConnection.IsDataUpdateError(unitEvolutionResponse.ResponseErrorCode)) {
                IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(unitEvolutionResponse.ResponseErrorCode, false);
                yield return StartCoroutine(recoveryApiRequest);
                RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
                if (raeResponse.ChangeTitleScene) {
                    StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
                } else {
                    Singleton<ContentsManager>.Instance.ReturnContents();
                }
                yield break;
            }
            isEvolution = false;
            yield break;
        }

        // A second loading overlay covers the local updates and the deck image reload.
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

        // The lock moves from the base to the new unit, so a locked base yields a locked result.
        if (this.baseUnit.Locked) {
            Singleton<DataManager>.Instance.UnlockUnit(this.baseUnit.UnitUniqueID);
            Singleton<DataManager>.Instance.LockUnit(unitEvolutionResponse.Data.Unit.UnitUniqueID);
            Singleton<DataManager>.Instance.SaveLock();
        }
        // 図鑑に登録  
        if (Singleton<DataManager>.Instance.AddCollectionUnit(unitEvolutionResponse.Data.Unit.UnitID)) {
            Singleton<DataManager>.Instance.SaveUnitCollection();
        }

        // Money is taken from the server response instead of subtracting the cost locally.
        Singleton<DataManager>.Instance.SetMoney(unitEvolutionResponse.Data.Money);
        // The new unit is added before the deck swap, and the base is removed after it, so the
        // swap happens while both units exist.
        Singleton<DataManager>.Instance.AddUnit(unitEvolutionResponse.Data.Unit);
        // デッキユニットの差し替え処理  
        if (Singleton<DataManager>.Instance.IsDeckMember(baseId)) {
            Singleton<DataManager>.Instance.ReplaceDeckUnit(baseId, unitEvolutionResponse.Data.Unit.UnitUniqueID);
            IEnumerator deckImageLoad = Singleton<DataManager>.Instance.LoadSelectedDeckImage();
            yield return StartCoroutine(deckImageLoad);
        }

        Singleton<DataManager>.Instance.RemoveUnit(baseId);
        Singleton<DataManager>.Instance.RemoveUnits(materialList);

        Singleton<UIModalManager>.Instance.StopLoading();

        // The result argument carries the base's character id, the new unit's unique id and the
        // distinct material character ids; for example, materials of characters 7, 7 and 9 give
        // [7, 9].
        SlammerEvolutionArgument arg = new SlammerEvolutionArgument();
        arg.Sender = this.contentType;
        arg.BaseUnitCharacterId = this.baseUnit.UnitCharacter.CharacterParam.character_id;
        arg.EvolutionUnitUniqueId = unitEvolutionResponse.Data.Unit.UnitUniqueID;
        arg.MaterialList = this.materialUnits.Select(x => x.UnitCharacter.CharacterParam.character_id).Distinct().ToList();
        // Cleared before the result screen opens, since the base and materials no longer exist in
        // DataManager.
        this.baseUnit = null;
        this.materialUnits.Clear();
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.EvolutionResult, arg);
    }

    private void TestEvolution() {
        SlammerEvolutionArgument arg = new SlammerEvolutionArgument();
        arg.Sender = this.contentType;
        arg.BaseUnitCharacterId = 144;
        arg.EvolutionUnitUniqueId = 1132;
        arg.MaterialList = new List<int>();
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.EvolutionResult, arg);
    }
}
