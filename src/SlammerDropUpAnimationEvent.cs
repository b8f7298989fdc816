/*
 * Caches the hit particle in Start. PlayHitParticle plays it, and DestroyObject removes this
 * object.
 */
using UnityEngine;

public class SlammerDropUpAnimationEvent : MonoBehaviour
{
	public GameObject hitParticleObject;
	private ParticleSystem ps;

	void Start()
	{
		ps = hitParticleObject.GetComponent<ParticleSystem>();
	}

	private void PlayHitParticle()
	{
		ps.Play();
	}

	private void DestroyObject()
	{
		Destroy( this.gameObject );
	}
}
