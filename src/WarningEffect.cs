/*
 * Caches the particle system on the child "Mark" and plays it on PlayWarningEffect.
 */
using UnityEngine;

public class WarningEffect : MonoBehaviour
{
	private ParticleSystem particle;

	void Awake()
	{
		particle = transform.FindChild("Mark").GetComponent<ParticleSystem>();
	}

	public void PlayWarningEffect()
	{
		particle.Play();
	}
}
