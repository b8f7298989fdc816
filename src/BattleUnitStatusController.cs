/*
 * Fills one status-info panel with an icon, a remaining-turn caption and a description for a
 * single battle effect, then activates the panel, while HideInfo clears all three widgets and
 * deactivates it. Each ShowInfo method handles one kind of effect. Icons always come from the
 * NLParticleManager singleton. Descriptions are fixed Japanese labels, text from Utility helpers,
 * or format strings chosen by status type. The panel keeps no state of its own, so the latest call
 * overwrites whatever an earlier one wrote.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUnitStatusController : MonoBehaviour
{
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private Text turnText;
    [SerializeField]
    private Text infoText;

    /// <summary>
    /// Poison is the only turn-based variant whose icon and label both depend on an argument: the
    /// same poisonType feeds the icon lookup and the label helper, so the two always match.
    /// </summary>
    public void ShowInfoPoison(PoisonTypes poisonType, int turn)
    {
        iconImage.sprite = NLParticleManager.Instance.GetPoisonIconImage(poisonType);
        // The turn value is inserted unchanged, with no check for zero or negative counts; a turn
        // of 3 produces あと3ターン, and every other method builds its caption the same way.
        turnText.text = string.Format("あと{0}ターン", turn);
        infoText.text = Utility.GetPoisonString(poisonType);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Paralysis, stun, skill seal, counter and zombie each follow the poison pattern, but with a
    /// fixed sprite property and a fixed label instead of a lookup.
    /// </summary>
    public void ShowInfoParalysis(int turn)
    {
        iconImage.sprite = NLParticleManager.Instance.ParalysisSprite;
        turnText.text = string.Format("あと{0}ターン", turn);
        infoText.text = "麻痺";
        gameObject.SetActive(true);
    }

    public void ShowInfoStun(int turn)
    {
        iconImage.sprite = NLParticleManager.Instance.StunSprite;
        turnText.text = string.Format("あと{0}ターン", turn);
        infoText.text = "スタン";
        gameObject.SetActive(true);
    }

    public void ShowInfoSkillSealed(int turn)
    {
        iconImage.sprite = NLParticleManager.Instance.SkillSealedSprite;
        turnText.text = string.Format("あと{0}ターン", turn);
        infoText.text = "スキル封印";
        gameObject.SetActive(true);
    }

    public void ShowInfoCounter(int turn)
    {
        iconImage.sprite = NLParticleManager.Instance.AttackCounterSprite;
        turnText.text = string.Format("あと{0}ターン", turn);
        infoText.text = "カウンター";
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A null specialCounter returns before any widget is touched, so the panel keeps its previous
    /// content and active state.
    /// </summary>
    public void ShowInfoSpecialCounter(PlayerSpecialCounter specialCounter)
    {
        if (specialCounter == null)
            return;

        iconImage.sprite = NLParticleManager.Instance.AttackSpecialCounterSprite;
        // Unlike the int-based methods, the turn count is read from the counter object itself.
        turnText.text = string.Format("あと{0}ターン", specialCounter.EffectiveTurn);
        // Only two counter types get a specific label; any other type falls back to the generic
        // 特殊カウンター text, so every counter still shows a description.
        switch (specialCounter.CounterType)
        {
            case PlayerSpecialCounterTypes.ChangeHealSlammer:
                infoText.text = "変換：回復スラマー２枚";
                break;
            case PlayerSpecialCounterTypes.SkillCountDown:
                infoText.text = "味方スキルカウント減少";
                break;
            default:
                infoText.text = "特殊カウンター";
                break;
        }
        gameObject.SetActive(true);
    }

    public void ShowInfoZombie(int turn)
    {
        iconImage.sprite = NLParticleManager.Instance.ZombieSprite;
        turnText.text = string.Format("あと{0}ターン", turn);
        infoText.text = "回復逆転";
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A null statusInfo leaves the panel untouched; otherwise the icon comes from the buff image
    /// lookup keyed by StatusType, and the turn count from EffectiveTurn.
    /// </summary>
    public void ShowInfoBuff(SlammerStatus statusInfo)
    {
        if (statusInfo == null)
            return;

        iconImage.sprite = NLParticleManager.Instance.GetBuffStatusTypeImage(statusInfo.StatusType);
        turnText.text = string.Format("あと{0}ターン", statusInfo.EffectiveTurn);

        // There is no default case, so a status type with no matching case keeps whatever infoText
        // the previous call wrote, while the icon and turn text are still replaced.
        switch (statusInfo.StatusType)
        {
            case SlammerStatusTypes.HP:
                // Percentage cases scale CorrectionValue by 100 before Utility.Round: a value of
                // 0.25 becomes 25, which gives 体力25%アップ here.
                infoText.text = string.Format("体力{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.Attack:
                infoText.text = string.Format("攻撃力{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.Heal:
                infoText.text = string.Format("回復力{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.AttackAttribute:
                infoText.text = string.Format("属性攻撃{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DefenceAttribute:
                // Defence-attribute buffs take two placeholders: first the attribute name from
                // Utility.GetAttributeString, then the rounded percentage.
                infoText.text = string.Format("{0}耐性{1}%アップ", Utility.GetAttributeString(statusInfo.AttackAttribute), Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DamageReduce:
                infoText.text = string.Format("ダメージ軽減{0}%", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.HPRegeneration:
                infoText.text = string.Format("HP徐々に回復{0}%", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DropUpGenbu:
                infoText.text = string.Format("玄武スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DropUpByakko:
                infoText.text = string.Format("白虎スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DropUpSeiryu:
                infoText.text = string.Format("青龍スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DropUpSuzaku:
                infoText.text = string.Format("朱雀スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DropUpExplosion:
                infoText.text = string.Format("爆発スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DropUpJammer:
                infoText.text = string.Format("お邪魔スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            // Gauge-point and fixed attack buffs read CorrectionCount as a raw number with no
            // scaling; a count of 5 is shown as 5.
            case SlammerStatusTypes.AttackGaugeUp:
                infoText.text = string.Format("攻撃ゲージ{0}ポイント加算", statusInfo.CorrectionCount);
                break;
            // The invalidation, doubling and gauge-transfer cases ignore the correction fields and
            // show a fixed label.
            case SlammerStatusTypes.DamageInvalid:
                infoText.text = "ダメージ無効";
                break;
            case SlammerStatusTypes.SlammerStatusInvalid:
                infoText.text = "スラマー状態異常無効";
                break;
            case SlammerStatusTypes.AttackFixedValue:
                infoText.text = string.Format("攻撃力+{0}アップ", statusInfo.CorrectionCount);
                break;
            case SlammerStatusTypes.DropUpHeal:
                infoText.text = string.Format("回復スラマー{0}%アップ", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.BuffDoubleUp:
                infoText.text = "バフ効果２倍";
                break;
            case SlammerStatusTypes.AddGaugeRandomMember:
                infoText.text = "味方１人の攻撃ゲージを自身に加算";
                break;
            case SlammerStatusTypes.DebuffInvalid:
                infoText.text = "デバフ無効";
                break;
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Mirrors ShowInfoBuff but uses the debuff icon lookup and ダウン wording, so the same
    /// SlammerStatusTypes value reads differently depending on which method is called.
    /// </summary>
    public void ShowInfoDeBuff(SlammerStatus statusInfo)
    {
        if (statusInfo == null)
            return;

        iconImage.sprite = NLParticleManager.Instance.GetDeBuffStatusTypeImage(statusInfo.StatusType);
        turnText.text = string.Format("あと{0}ターン", statusInfo.EffectiveTurn);

        // As in the buff switch, an unmatched status type leaves the earlier description in place.
        switch (statusInfo.StatusType)
        {
            case SlammerStatusTypes.HP:
                infoText.text = string.Format("体力{0}%ダウン", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.Attack:
                infoText.text = string.Format("攻撃力{0}%ダウン", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.Heal:
                infoText.text = string.Format("回復力{0}%ダウン", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.AttackAttribute:
                infoText.text = string.Format("属性攻撃{0}%ダウン", Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            case SlammerStatusTypes.DefenceAttribute:
                infoText.text = string.Format("{0}耐性{1}%ダウン", Utility.GetAttributeString(statusInfo.AttackAttribute), Utility.Round(statusInfo.CorrectionValue * 100));
                break;
            // AttackOne and HealOne show a fixed value of one rather than a percentage derived
            // from CorrectionValue.
            case SlammerStatusTypes.AttackOne:
                infoText.text = "攻撃力 １";
                break;
            case SlammerStatusTypes.HealOne:
                infoText.text = "回復力 １";
                break;
            // Each drop-seal case names one slammer kind with a fixed label and reads no
            // correction value.
            case SlammerStatusTypes.DropSealedHeal:
                infoText.text = "回復スラマードロップ封印";
                break;
            case SlammerStatusTypes.DropSealedGenbu:
                infoText.text = "玄武スラマードロップ封印";
                break;
            case SlammerStatusTypes.DropSealedByakko:
                infoText.text = "白虎スラマードロップ封印";
                break;
            case SlammerStatusTypes.DropSealedSeiryu:
                infoText.text = "青龍スラマードロップ封印";
                break;
            case SlammerStatusTypes.DropSealedSuzaku:
                infoText.text = "朱雀スラマードロップ封印";
                break;
            case SlammerStatusTypes.BuffInvalid:
                infoText.text = "バフ無効";
                break;
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Clearing every widget before deactivating means a later Show whose status type has no
    /// matching case shows an empty description rather than stale text.
    /// </summary>
    public void HideInfo()
    {
        iconImage.sprite = null;
        turnText.text = string.Empty;
        infoText.text = string.Empty;
        gameObject.SetActive(false);
    }
}
