/*
 * Drives a one-shot slammer stamp. Initialization hides the slammer and makes its body kinematic.
 * StampAction sets a flag that the next physics step turns into a downward push, and the first
 * Ground contact after that starts a delay that hides and destroys the object. StampAction keeps
 * running until that impact, and isAction blocks a second stamp until ReadyAction clears it.
 */
using System.Collections;
using UnityEngine;

public class DummySlammerComponent : MonoBehaviour
{
	protected MeshRenderer meshRenderer;
	protected MeshCollider meshCollider;
	protected Rigidbody slammerBody;

	private bool isAction;
	private bool stampAction;
	private bool stampActionFire;
	private bool stampActionImpact;

	/// <summary>
	/// Components are fetched on first access and cached in the protected fields.
	/// </summary>
	public MeshRenderer _MeshRenderer
	{
		get
		{
			if (meshRenderer == null)
			{
				meshRenderer = GetComponent<MeshRenderer>();
			}
			return meshRenderer;
		}
	}

	public MeshCollider _MeshCollider
	{
		get
		{
			if (meshCollider == null)
			{
				meshCollider = GetComponent<MeshCollider>();
			}
			return meshCollider;
		}
	}

	public Rigidbody _Rigidbody
	{
		get
		{
			if (slammerBody == null)
			{
				slammerBody = GetComponent<Rigidbody>();
			}
			return slammerBody;
		}
	}

	public virtual void InitSlammer(Texture slammerTexture, Vector3 initPosition, Vector3 initScale)
	{
		HideSlammer();
		_MeshRenderer.material.mainTexture = slammerTexture;	
		transform.localPosition = initPosition;
		transform.localScale = initScale;
		ReadyAction();
	}

	/// <summary>
	/// The force is applied here so it lands in a physics step; kinematic is turned off first,
	/// since a kinematic body ignores AddForce.
	/// </summary>
	protected void FixedUpdate()
	{
		if (stampAction)
		{
			stampAction = false;
			_Rigidbody.isKinematic = false;
			_Rigidbody.AddForce(Vector3.down.normalized * 50f, ForceMode.VelocityChange);
			ShowSlammer();
			stampActionFire = true;
		}
	}

	protected virtual void OnCollisionEnter(Collision other)
	{
		// Only the first Ground hit after firing counts; clearing the flag keeps later bounces
		// from starting another impact.
		if (stampActionFire)
		{
			switch (other.gameObject.tag)
			{
				case "Ground":
				stampActionFire = false;
				StartCoroutine(StampActionImpact());
				break;
			}
		}
	}

	public virtual void ShowSlammer()
	{
		_MeshRenderer.enabled = true;
	}

	public virtual void HideSlammer()
	{
		_MeshRenderer.enabled = false;
	}

	public IEnumerator Vanish()
	{
		HideSlammer();
		yield return new WaitForSeconds(0.5f);
		Dead();
	}

	public void Dead()
	{
		Destroy(gameObject);
	}

	public virtual void ReadyAction()
	{
		_Rigidbody.isKinematic = true;
		HideSlammer();
		isAction = false;
	}

	public IEnumerator StampAction()
	{
		if (isAction)
		{
			yield break;
		}
		isAction = true;
		stampActionFire = false;
		stampAction = true;
		stampActionImpact = false;
		while (!stampActionImpact)
		{
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator StampActionImpact()
	{
		stampActionImpact = true;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(Vanish());
	}
}
