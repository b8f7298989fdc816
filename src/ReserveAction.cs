/*
 * Reservations that count down by turns. The base holds the reservation type and EffectiveTurn,
 * and TurnElapsed decrements the count and then reports whether any turns remain. The paralysis
 * subclass stores target players and a paralysis length separate from the reservation length. The
 * change-coin subclass stores source and target coin types and an optional count.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReserveAction {
    public SlammerReserveActionTypes ReserveActionType;
    public int EffectiveTurn;

    /// <summary>
    /// EffectiveTurn stays 0 here, so Effective is false until a subclass or caller sets it.
    /// </summary>
    public ReserveAction() {
    }

    //有効かどうか
    public bool Effective {
        get
        {
            return this.EffectiveTurn > 0;
        }
    }

    //ターンの経過
    public virtual bool TurnElapsed() {
        this.EffectiveTurn--;
        return this.Effective;
    }
}

/// <summary>
/// 麻痺予約
/// </summary>
public class ReserveActionParalysis : ReserveAction {
    /// <summary>
    /// 麻痺ターン数
    /// </summary>
    public int Turn;

    /// <summary>
    /// 対象プレイヤー
    /// </summary>
    public List<SlammerPlayer> TargetPlayers;    

    public ReserveActionParalysis(List<SlammerPlayer> targets, int paralysisTurn, int reserveTurn) {
        ReserveActionType = SlammerReserveActionTypes.Paralysis;
        TargetPlayers = targets;
        // Turn is the paralysis length, while EffectiveTurn is the countdown before the
        // reservation expires; they are separate counts.
        Turn = paralysisTurn;
        EffectiveTurn = reserveTurn;
    }
}

/// <summary>
/// コインスラマー変更予約
/// </summary>
public class ReserveActionChangeCoinSlammer : ReserveAction {
    /// <summary>
    /// 変更するコインスラマー
    /// </summary>
    public CoinSlammerTypes ChangeCoinType;

    /// <summary>
    /// 対象コインスラマー
    /// </summary>
    public CoinSlammerTypes TargetCoinType;

    /// <summary>
    /// 変更する数
    /// </summary>
    public int? ChangeCount;

    public ReserveActionChangeCoinSlammer(CoinSlammerTypes changeCoinType, CoinSlammerTypes targetCoinType, int? changeCount, int reserveTurn) {
        ReserveActionType = SlammerReserveActionTypes.ChangeCoinSlammer;
        ChangeCoinType = changeCoinType;
        TargetCoinType = targetCoinType;
        // ChangeCount may be null and is stored as given.
        ChangeCount = changeCount;
        EffectiveTurn = reserveTurn;
    }
}
