using UnityEngine;

public class RotateParticleSystem : MonoBehaviour {
	private float m_rotate;
	public float m_rotateSpeed;

	// Update is called once per frame
	void Update () 
	{
		// とりあえず回転量を取得します
		m_rotate = m_rotateSpeed * Time.deltaTime;
		// パーティクルを回転
		gameObject.transform.Rotate(0, 0, m_rotate);
	}
}
