/*
 * Holds a correction value with a turn countdown. TurnElapsed decrements first and then reports
 * Effective, so a count of 1 becomes 0 and returns false.
 */
using UnityEngine;

/// <summary>
/// バイオ系のドーピング
/// </summary>
public class HpDoping {
    /// <summary>
    /// 補正値
    /// </summary>
    public float CorrectionValue;
    /// <summary>
    /// 有効ターン数
    /// </summary>
    public int EffectiveTurn;

    public HpDoping(float correctionValue, int turn) {
        CorrectionValue = correctionValue;
        EffectiveTurn = turn;
    }

    //有効かどうか
    public bool Effective {
        get
        {
            return this.EffectiveTurn > 0;
        }
    }

    //ターンの経過
    public bool TurnElapsed() {
        // There is no lower bound, so further calls keep the count going negative.
        this.EffectiveTurn--;
        return this.Effective;
    }

}
