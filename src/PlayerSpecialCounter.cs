/// <summary>
/// 攻撃遷移カウンター
/// </summary>
public class PlayerSpecialCounter
{
    // カウンタータイプ
    public PlayerSpecialCounterTypes CounterType;
    // 発動ターン数
    public int EffectiveTurn;

    public PlayerSpecialCounter(PlayerSpecialCounterTypes type, int turn)
    {
        CounterType = type;
        EffectiveTurn = turn;
    }

    /// <summary>
    /// カウント中か
    /// </summary>
    public bool Effective { get { return EffectiveTurn > 0; } }

    /// <summary>
    /// Decrements first, then reports whether turns remain; starting at 3, calls return true, true,
    /// false, and further calls keep lowering the count below zero.
    /// </summary>
    public bool TurnElapsed()
    {
        EffectiveTurn--;
        if (!Effective) return false;
        else return true;
    }
}
