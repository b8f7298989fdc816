/*
 * Plays the capsule opening for one drawn unit. Show sets the capsule sprite for the rarity, and
 * the StartAnimation coroutine then shakes the capsule, raises it away, drops the unit image into
 * place, shows a rarity logo, and holds before destroying the spawned effects. A tap during a run
 * sets effectCancel, which either ends the run after the shake or shortens the final hold.
 * Particles and logos are instantiated from the serialized templates and destroyed by the
 * coroutine; Hide clears the sprites and the active flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GachaOpenEffectController : MonoBehaviour {
    [SerializeField]
    private Canvas particleCanvas;
    [SerializeField]
    private Canvas frontParticleCanvas;
    [SerializeField]
    private GameObject lightEffect;
    [SerializeField]
    private GameObject aura1Effect;
    [SerializeField]
    private GameObject aura2Effect;
    [SerializeField]
    private Image capsuleImage;
    [SerializeField]
    private Image unitImage;
    [SerializeField]
    private GameObject rareLogo;
    [SerializeField]
    private GameObject superRareLogo;
    [SerializeField]
    private GameObject ultraRareLogo;

    /// <summary>
    /// isActive gates taps so that only the first tap of a run sets effectCancel.
    /// </summary>
    private bool isActive = false;
    private bool effectCancel = false;

    public void Show(int rarity)
    {
        UIReset();
        capsuleImage.sprite = NLResourceManager.Instance.GetCapsuleImage(rarity);
        capsuleImage.enabled = true;
        gameObject.SetActive(true);
    }

    private void UIReset()
    {
        // effectCancel is reset here so a tap from an earlier run does not cancel the next one.
        effectCancel = false;
        capsuleImage.transform.localPosition = Vector3.zero;
        unitImage.enabled = false;
        unitImage.transform.localPosition = Vector3.zero;
    }

    public void Hide()
    {
        isActive = false;

        capsuleImage.sprite = null;
        unitImage.sprite = null;
        capsuleImage.enabled = false;
        unitImage.enabled = false;
        gameObject.SetActive(false);
    }

    public IEnumerator StartAnimation(int rarity, Sprite unitSprite)
    {
        UIReset();
        isActive = true;
        GameObject aura1 = GenerateAura1Particle();

        yield return new WaitForEndOfFrame();
        capsuleImage.enabled = true;
        for (int i = 0; i < 8; i++)
        {
            // PingPong(i, 6) for i from 0 to 7 gives 0,1,2,3,4,5,6,5, so y moves through
            // 30,20,10,0,-10,-20,-30,-20: a shake lasting 0.8 s.
            capsuleImage.transform.SetLocalPositionY((3 - Mathf.PingPong(i, 6)) * 10f);
            yield return new WaitForSeconds(0.1f);
        }

        // The cancel flag is checked only here and during the final hold. A tap during the shake
        // therefore still lets the shake finish, then ends the run with only aura1 removed and the
        // capsule still enabled.
        if (effectCancel)
        {
            isActive = false;
            if (aura1 != null)
            {
                Destroy(aura1);
            }
            yield break;
        }

        for (int i = 0; i < 5; i++)
        {
            // Each step adds 50 + 80i, so starting from -20 the capsule reaches 30, 160, 370, 660
            // and 1030; the light burst is spawned after the third step.
            capsuleImage.transform.SetLocalPositionY(capsuleImage.transform.localPosition.y + 50f + (i * 80f));
            yield return new WaitForSeconds(0.05f);
            if(i == 2)
            {
                GenerateLightParticle();
            }
        }

        if (aura1 != null)
        {
            Destroy(aura1);
        }
        capsuleImage.enabled = false;
        // The unit starts 200 up and, after a 1 s wait, falls 10 per 0.05 s step for 20 steps,
        // reaching 0.
        unitImage.transform.SetLocalPositionY(200f);
        unitImage.sprite = unitSprite;
        GameObject aura2 = GenerateAura2Particle();

        yield return new WaitForSeconds(1.0f);
        GameObject logo = GenerateLogo(rarity);
        unitImage.enabled = true;
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            unitImage.transform.SetLocalPositionY(unitImage.transform.localPosition.y - 10f);
        }

        // The final position is then set exactly to zero, independent of the stepped movement.
        unitImage.transform.localPosition = Vector3.zero;

        var waitTime = Time.time;
        
        // Rarity above 3 holds for 2.5 s and other rarities for 1.5 s. A tap during the hold
        // breaks out early, and a tap made during the rise or drop has already set the flag, so
        // the hold ends on its first check.
        if(rarity > 3)
        {
            waitTime += 2.5f;
        }
        else
        {
            waitTime += 1.5f;
        }

        while(waitTime > Time.time)
        {
            if (effectCancel)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        if (logo != null)
        {
            Destroy(logo);
        }
        if (aura2 != null)
        {
            Destroy(aura2);
        }

        yield return new WaitForEndOfFrame();
    }

    private GameObject GenerateLightParticle()
    {
        GameObject particlObj = GameObject.Instantiate(lightEffect) as GameObject;
        particlObj.transform.SetParent(frontParticleCanvas.transform);
        particlObj.transform.localScale = Vector3.one;
        particlObj.transform.localPosition = lightEffect.transform.localPosition;

        return particlObj;
    }

    private GameObject GenerateAura1Particle()
    {
        GameObject particlObj = GameObject.Instantiate(aura1Effect) as GameObject;
        particlObj.transform.SetParent(particleCanvas.transform);
        particlObj.transform.localScale = Vector3.one;
        particlObj.transform.localPosition = aura1Effect.transform.localPosition;

        return particlObj;
    }

    private GameObject GenerateAura2Particle()
    {
        GameObject particlObj = GameObject.Instantiate(aura2Effect) as GameObject;
        particlObj.transform.SetParent(particleCanvas.transform);
        particlObj.transform.localScale = Vector3.one;
        particlObj.transform.localPosition = aura2Effect.transform.localPosition;

        return particlObj;
    }

    /// <summary>
    /// Rarity 5 or more gets the ultra rare logo, 4 the super rare logo and 3 the rare logo;
    /// anything lower gets no logo and null is returned, which the caller checks before destroying.
    /// </summary>
    private GameObject GenerateLogo(int rarity)
    {
        GameObject logoObj = null;
        if(rarity > 4)
        {
            logoObj = GenerateUltraRareLogo();
        }
        else if(rarity == 4)
        {
            logoObj = GenerateSuperRareLogo();
        }
        else if(rarity == 3)
        {
            logoObj = GenerateRareLogo();
        }
        return logoObj;
    }

    private GameObject GenerateRareLogo()
    {
        GameObject particlObj = GameObject.Instantiate(rareLogo) as GameObject;
        particlObj.transform.SetParent(transform);
        particlObj.transform.localScale = Vector3.one;

        RectTransform logoRect = particlObj.GetComponent<RectTransform>();
        // The logo is centred horizontally and placed half its own height above the top edge of
        // the unit image rect; 100 is used when the logo has no RectTransform.
        float logoRectSizeY = 100f;
        if (logoRect != null)
        {
            logoRectSizeY = logoRect.sizeDelta.y / 2;
        }

        particlObj.transform.localPosition = new Vector3(0f, unitImage.rectTransform.rect.yMax + logoRectSizeY, 0f);

        return particlObj;
    }

    private GameObject GenerateSuperRareLogo()
    {
        GameObject particlObj = GameObject.Instantiate(superRareLogo) as GameObject;
        particlObj.transform.SetParent(transform);
        particlObj.transform.localScale = Vector3.one;

        RectTransform logoRect = particlObj.GetComponent<RectTransform>();
        float logoRectSizeY = 100f;
        if (logoRect != null)
        {
            logoRectSizeY = logoRect.sizeDelta.y / 2;
        }

        particlObj.transform.localPosition = new Vector3(0f, unitImage.rectTransform.rect.yMax + logoRectSizeY, 0f);

        return particlObj;
    }

    private GameObject GenerateUltraRareLogo()
    {
        GameObject particlObj = GameObject.Instantiate(ultraRareLogo) as GameObject;
        particlObj.transform.SetParent(transform);
        particlObj.transform.localScale = Vector3.one;

        RectTransform logoRect = particlObj.GetComponent<RectTransform>();
        float logoRectSizeY = 100f;
        if (logoRect != null)
        {
            logoRectSizeY = logoRect.sizeDelta.y / 2;
        }

        particlObj.transform.localPosition = new Vector3(0f, unitImage.rectTransform.rect.yMax + logoRectSizeY, 0f);

        return particlObj;
    }

    protected virtual void OnEnable()
    {
        Lean.LeanTouch.OnFingerTap += OnFingerTap;
    }

    protected virtual void OnDisable()
    {
        Lean.LeanTouch.OnFingerTap -= OnFingerTap;
    }

    private void OnFingerTap(Lean.LeanFinger finger)
    {
        if (!isActive)
        {
            return;
        }
        isActive = false;
        effectCancel = true;
    }
}
