/*
 * Shakes the battle view by offsetting the enemy UI and the battle camera for 0.05 seconds, then
 * subtracting the same offsets. Each coroutine undoes exactly what it added, so overlapping calls
 * cancel out. Awake finds the objects by fixed names.
 */
using UnityEngine;
using System.Collections;

public class ScreenVibration : MonoBehaviour {
	private Camera m_uiCamera;
	private RectTransform m_enemyUI;
	private RectTransform m_playerIconUI;
	private GameObject m_battleCamera;

	void Awake()
	{
		m_uiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
		m_battleCamera = GameObject.Find("BattleCamera");
		m_enemyUI = GameObject.Find("Enemy1").GetComponent<RectTransform>();
		m_playerIconUI = GameObject.Find("PlayerIconUI").GetComponent<RectTransform>();
	}

	public void Vibration(Vector2 dir)
	{
		StartCoroutine (Vibration_(dir));
	}

	IEnumerator Vibration_(Vector2 dir)
	{
        // The UI offset is fixed; only the camera shift depends on dir.
        float offsetX = -0.05f;
        float offsetY = -0.05f;

		m_enemyUI.position += new Vector3 (offsetX, offsetY);
		// dir.x moves the camera along its local x axis and dir.y along its local z axis.
		m_battleCamera.transform.localPosition += new Vector3 (dir.x,0f,dir.y);

		yield return new WaitForSeconds (0.05f);

		m_enemyUI.position -= new Vector3 (offsetX, offsetY);
		m_battleCamera.transform.localPosition -= new Vector3 (dir.x,0f,dir.y);
	}
}
