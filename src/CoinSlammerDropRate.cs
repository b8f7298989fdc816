/*
 * Holds one coin type's weight and places it as a [start, end] slice of a shared cumulative range.
 * IsDrop checks a roll against that slice unless the drop is sealed.
 */
using UnityEngine;

public class CoinSlammerDropRate
{
    protected CoinSlammerTypes coinType;
    protected float dropRate;
    protected float start, end;
    protected bool sealedDrop;

    public CoinSlammerDropRate(CoinSlammerTypes type, float rate)
    {
        coinType = type;
        dropRate = rate;
        sealedDrop = false;
    }

    public CoinSlammerTypes CoinType
    {
        get { return coinType; }
    }

    public float DropRate
    {
        get { return end - start; }
    }

    public float StartRate
    {
        get { return start; }
    }

    public float EndRate
    {
        get { return end; }
    }

    public void SealedDrop()
    {
        sealedDrop = true;
    }

    /// <summary>
    /// The returned end can seed the next slice: rates 0.3 and 0.5 starting from 0 give [0, 0.3]
    /// and [0.3, 0.8]. It also clears any seal.
    /// </summary>
    public float SetDropRate(float startRate)
    {
        start = startRate;
        end = start + dropRate;
        sealedDrop = false;
        return end;
    }

    public bool IsDrop(float rate)
    {
        if (sealedDrop) return false;
        return (start <= rate && rate <= end);
    }
}
