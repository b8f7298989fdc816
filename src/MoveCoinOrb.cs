/*
 * Flies a coin orb to a slot lamp with iTween. On arrival it spawns an arrival effect, starts the
 * lamp-lighting coroutine and destroys itself 0.3 seconds later. StartMove returns the total time
 * for the caller to wait.
 */
using UnityEngine;

public class MoveCoinOrb : MonoBehaviour
{
	private int lampIndex;

	public float StartMove(Vector3 startPosition, Vector3 endPosition, int lampIndex, bool isStraightMove)
	{
		this.lampIndex = lampIndex;
		// Duration is 0.12 seconds per unit of distance, with a minimum of 0.3. Distance 10 gives
		// 1.2 seconds; distance 2 gives 0.24, raised to 0.3. The returned extra 0.3 covers the
		// delay before destruction.
		float moveTime = Vector3.Distance(startPosition, endPosition);
		moveTime *= 0.12f;
		if (moveTime < 0.3f)
		{
			moveTime = 0.3f;
		}
		
		iTween.EaseType easeType = iTween.EaseType.easeInBack;
		if(isStraightMove)
		{
			easeType = iTween.EaseType.easeOutQuad;
		}
		// "oncomplete" calls the private FinishMove by name on this object. easeInBack pulls back
		// before moving, while straight moves use easeOutQuad.
		iTween.MoveTo(gameObject, iTween.Hash("position", endPosition , "time", moveTime , "easeType", easeType, "oncomplete", "FinishMove", "oncompletetarget", gameObject));
		return moveTime + 0.3f;
	}
	private void FinishMove()
	{
		Singleton<NLParticleManager>.Instance.GenerateCoinArrivalEffect(transform.position);
		StartCoroutine(Singleton<PlayerManager>.Instance.LightOnSlotLamp(lampIndex));
		Invoke("OrbDestroy", 0.3f);
	}
	private void OrbDestroy()
	{
        Destroy( this.gameObject );
	}
}
