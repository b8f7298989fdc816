/*
 * Sets the vertical field of view once in Start, so that the groundSize area fits the view as seen
 * from the camera's height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FocalCamera : MonoBehaviour {

	private Camera _camera;

	[SerializeField]
	private Vector2 groundSize = new Vector2(10.8f, 12.15f);

	private float groundAspect;
	private float distance;
	private float height;
	private float diff;
	
	void Start () {
		_camera = GetComponent<Camera>();

		groundAspect = groundSize.x / groundSize.y;

		distance = _camera.transform.position.y;

		SetFOV();
	}
	
	void Update () {
	}

	void SetFOV() {

		// Uses the larger of the width-driven and depth-driven heights. At 9:16, 10.8 / 0.5625 =
		// 19.2, which is more than 12.15.
		height = groundSize.x / _camera.aspect;

		if(_camera.aspect > groundAspect) {
			height = groundSize.y;
		}

		_camera.fieldOfView = 2f * Mathf.Atan(height * 0.5f / distance) * Mathf.Rad2Deg;
	}
}
