/*
 * Places the damage logo at the front particle canvas depth and picks one word effect for a hit.
 * Bonus hits show nothing. Killer hits take priority over attribute, Weak hits use the good word
 * and Strong hits the bad word.
 */
using UnityEngine;

public class BattleDamageLogoController : MonoBehaviour
{
	[SerializeField]
	private DamageStrGood goodController;
	[SerializeField]
	private DamageStrBad badController;
	[SerializeField]
	private DamageStrKiller killerController;

	public void SetPosition(Vector3 position){
		// Keeps x and y but takes z from the front particle canvas.
		this.transform.position = new Vector3(position.x,position.y, Singleton<BattleBridgeManager>.Instance.Canvas_FrontParticle.position.z);
		goodController.ResetPosition ();
		badController.ResetPosition ();
		killerController.ResetPosition ();

	}

	public void Damage(AttackDamageInfo damageInfo){
		if (damageInfo == null) {
			return;
		}

		if (damageInfo.IsBonusAttack) {
			return;
		}

		if (damageInfo.KillerAttack) {
			killerController.Damage (damageInfo.IsBonusAttack, damageInfo.Damage);
			return;
		}

		if (damageInfo.IsBonusAttack == false) {
			if (damageInfo.DamageAttributeType == DamageAttributeTypes.Weak) {
				goodController.Damage (damageInfo.IsBonusAttack, damageInfo.Damage);
			} else if (damageInfo.DamageAttributeType == DamageAttributeTypes.Strong) { 
				badController.Damage (damageInfo.IsBonusAttack, damageInfo.Damage);
			}
			return;
		}
	}
}
