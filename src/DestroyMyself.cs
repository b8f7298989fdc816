/*
 * Destroys its GameObject once m_destroyTime seconds have passed since Start; a negative
 * m_destroyTime keeps the object alive.
 */
using UnityEngine;

public class DestroyMyself : MonoBehaviour
{
	public float m_destroyTime;
	float m_startTime;
	void Start()
	{
		m_startTime = Time.time;
	}
	
	void Update()
	{	
		if(m_destroyTime < 0.0f)
		{
			return;
		}
		if(m_destroyTime < Time.time - m_startTime)
		{
			Destroy(gameObject);
		}
	}
}
