/*
 * Moves an attack particle to a target in 0.2 seconds, then stops it, plays the hit particle and
 * destroys the object 0.6 seconds later.
 */
using UnityEngine;

public class NLAttackEffectMove : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem attackParticle;
	[SerializeField]
	private ParticleSystem hitParticle;

	public float StartMove(Vector3 startPosition, Vector3 endPosition)
	{
		attackParticle.Play();
		iTween.MoveTo(gameObject, iTween.Hash("position", endPosition , "time", 0.2f, "oncomplete", "FinishMove", "oncompletetarget", gameObject));
		// 0.2 seconds of travel plus 0.6 seconds before destruction gives the 0.8 returned to the
		// caller.
		return 0.8f;
	}
	private void FinishMove()
	{
		attackParticle.Stop();
		hitParticle.Play();
		Invoke("EffectDestroy", 0.6f);
	}
	private void EffectDestroy()
	{
		Destroy( this.gameObject );
	}
}
