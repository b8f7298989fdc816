/*
 * Sets an enemy's Animator bools on behalf of outside callers: Start and End pairs set and clear
 * "isDead" and "isAttack", and ending death also hides the enemy view when a controller is
 * assigned.
 */
using UnityEngine;

public class EnemyEscape : MonoBehaviour {

	[SerializeField] private Animator m_animator;
	[SerializeField] private EnemyViewController m_enemyViewController;

	//----------------------------------------------------
	// Externl Methods
	//----------------------------------------------------
	public void StartDead() {
		m_animator.SetBool("isDead", true);
	}
	public void EndDead() {
		m_animator.SetBool("isDead", false);
		if (m_enemyViewController)
		{
			m_enemyViewController.Hide();
		}
	}
	public void StartAttack() {
		m_animator.SetBool("isAttack", true);
	}
	public void EndAttack() {
		m_animator.SetBool("isAttack", false);
	}
}
