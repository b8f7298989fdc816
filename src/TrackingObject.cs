using UnityEngine;

public class TrackingObject : MonoBehaviour {
	public Transform TargetObject;
	// Update is called once per frame
	void Update () {
		if(TargetObject == null)
		{
			return;
		}
		// LookAt runs before the position copy, so the facing is computed from the previous
		// position.
		transform.LookAt(TargetObject);
		transform.position = TargetObject.position;
	}
}
