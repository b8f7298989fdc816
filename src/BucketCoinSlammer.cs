/*
 * A bucket slammer that ignores flame and frozen effects; when reversed, it splashes water and
 * asks CoinSlammerManager to repair flames within a radius.
 */
using UnityEngine;
using System.Collections;

public class BucketCoinSlammer : BaseCoinSlammer
{

    public override event RemoveHandler removeHandler;

    public virtual void InitSlammer(bool isBaseCoin)
    {
        base.InitSlammer(1, isBaseCoin);
        coinSlammerType = CoinSlammerTypes.Bucket;
    }

    public override void Flame()
    {
    }

    public override void RepairFlame()
    {
    }

    public override void Frozen()
    {
    }

    public override void RepairFrozen()
    {
    }

    protected override IEnumerator Reverse()
    {
        isActive = false;
        HideSlammerEffect();

        NLParticleManager.Instance.GenerateWaterSplashEffect(new Vector3(transform.position.x, 10f, transform.position.z));
        yield return new WaitForEndOfFrame();
        // The radius is twice the x scale: a scale of 1.5 gives 3, centred just above ground under
        // the bucket.
        var radius = transform.localScale.x * 2;
        var Hypocenter = new Vector3(transform.position.x, 0.1f, transform.position.z);
        CoinSlammerManager.Instance.BucketRepairFlameSlammer(Hypocenter, radius, layerMask);

        HideSlammer();
        isProcessing = false;
        isClean = true;

        // The flags are set before removeHandler runs, so listeners already see a finished, clean
        // slammer.
        if (removeHandler != null)
        {
            removeHandler(this);
        }
    }
}
