/*
 * Flies a gauge orb to its target, then adds its point to PlayerManager's view for the stored
 * player and destroys itself 0.3 seconds later. StartMove stores the player and point first
 * because FinishMove reads them.
 */
using UnityEngine;

public class NLOrbMove : MonoBehaviour
{
	public int PlayerNo { get { return playerNo; } }
	public int GaugePoint { get { return gaugePoint; } }
	
	protected int playerNo;
	protected int gaugePoint;
	
	public float StartMove(Vector3 startPosition, Vector3 endPosition, int player, int point)
	{
		playerNo = player;
		gaugePoint = point;
		// Example: distance 10 gives 1.2 seconds; distance 2 gives 0.24, raised to the 0.3
		// minimum.
		float moveTime = Vector3.Distance(startPosition, endPosition);
		moveTime *= 0.12f;
		if (moveTime < 0.3f)
		{
			moveTime = 0.3f;
		}
		iTween.MoveTo(gameObject, iTween.Hash("position", endPosition , "time", moveTime , "easeType", iTween.EaseType.easeInBack, "oncomplete", "FinishMove", "oncompletetarget", gameObject));
		return moveTime + 0.3f;
	}
	private void FinishMove()
	{
		Singleton<PlayerManager>.Instance.AddGaugePointToView(playerNo, gaugePoint);	
		Invoke("OrbDestroy", 0.3f);
	}
	private void OrbDestroy()
	{
        Destroy( this.gameObject );
	}
}
