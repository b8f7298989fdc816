/*
 * Shows a unit's ailment icons and a cycling buff/debuff icon. Start clears every image and
 * schedules BlinkImage once a second, starting after one second. UpdateStatusInfo is the entry
 * point: a null slammer clears everything. Otherwise UpdateStatus fills up to three ailment slots
 * and UpdateBuffDebuff rebuilds the sprite list that BlinkImage steps through. All icon sprites
 * come from NLParticleManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class BattleStatusInfo : MonoBehaviour
{
	[SerializeField]
	private Image statusImage1;

	[SerializeField]
	private Image statusImage2;

	[SerializeField]
	private Image statusImage3;

	[SerializeField]
	private Image buffDebuffImage;

	/// <summary>
	/// Sprites shown in turn on buffDebuffImage, buff types first and then debuff types, rebuilt on
	/// every UpdateBuffDebuff call.
	/// </summary>
	private List<Sprite> buffDebuffList = new List<Sprite>();
	private int buffIndex;

	#region	MonoBehaviour

	private void Start()
	{
		SetEmpty();

		// InvokeRepeating finds the method by its string name, so renaming BlinkImage stops the
		// cycling without any compile error.
		InvokeRepeating("BlinkImage", 1f, 1.0f);
	}

	#endregion


	///	転滅
	private void BlinkImage()
	{
		// With zero or one sprite nothing cycles and the image keeps what UpdateBuffDebuff set.
		// With three sprites the index goes 0, 1, 2, then wraps to 0 on the fourth tick.
		if (buffDebuffList.Count > 1)
		{
			if (buffIndex >= buffDebuffList.Count)
			{
				buffIndex = 0;
			}

			buffDebuffImage.sprite = buffDebuffList[buffIndex];
			buffIndex++;
		}
	}

	private void SetEmpty()
	{
		statusImage1.enabled = false;
		statusImage2.enabled = false;
		statusImage3.enabled = false;
		buffDebuffImage.enabled = false;
		buffDebuffList.Clear();
	}

	public void DestoryInfo()
	{
		Object.Destroy(gameObject);
	}

	/// 座標を変更
	public void SetPosition(Vector3 pos)
	{
		this.transform.position = pos;
	}

	/// 表示
	public void ShowStatus()
	{
		this.gameObject.SetActive(true);
	}

	/// 非表示
	public void HideStatus()
	{
		this.gameObject.SetActive(false);
	}

	public void UpdateStatus(SlammerComponent slammer)
	{
		statusImage1.enabled = false;
		statusImage2.enabled = false;
		statusImage3.enabled = false;

		// Next free slot, 1-based to match GetStatusImageByNumber, so ailments pack left in the
		// order poison, paralysis, stun.
		var no = 1;
		if (slammer.IsPoison)
		{
			SetStatusImage(no, NLParticleManager.Instance.GetPoisonIconImage(slammer.PoisonLevel));
			no++;
		}

		if (slammer.IsParalysis)
		{
			SetStatusImage(no, NLParticleManager.Instance.ParalysisSprite);
			no++;
		}

		if (slammer.IsStun)
		{
			SetStatusImage(no, NLParticleManager.Instance.StunSprite);
		}
	}

	public void UpdateBuffDebuff(SlammerComponent slammer)
	{
		buffDebuffImage.enabled = false;
		buffDebuffList.Clear();
		buffIndex = 0;

		buffDebuffList.Clear();
		if (slammer.BuffList.Count > 0)
		{
			// Distinct keeps one icon per StatusType, so two buffs of the same type show a single
			// sprite.
			var buffList = slammer.BuffList.Select(x => x.StatusType).Distinct();
			foreach (var status in buffList)
			{
				buffDebuffList.Add(NLParticleManager.Instance.GetBuffStatusTypeImage(status));
			}
		}

		if (slammer.DeBuffList.Count > 0)
		{
			var debuffList = slammer.DeBuffList.Select(x => x.StatusType).Distinct();
			foreach (var status in debuffList)
			{
				buffDebuffList.Add(NLParticleManager.Instance.GetDeBuffStatusTypeImage(status));
			}
		}

		// With no buffs or debuffs the image stays disabled from the reset above.
		if (buffDebuffList.Count > 0)
		{
			buffDebuffImage.sprite = buffDebuffList[0];
			buffDebuffImage.enabled = true;
		}
	}

	public void UpdateStatusInfo(SlammerComponent slammer)
	{
		if (slammer == null)
		{
			SetEmpty();
			return;
		}

		UpdateStatus(slammer);
		UpdateBuffDebuff(slammer);
	}

	private void SetStatusImage(int number, Sprite iconImage)
	{
		var statusImage = GetStatusImageByNumber(number);
		statusImage.sprite = iconImage;
		statusImage.enabled = true;
	}

	private Image GetStatusImageByNumber(int number)
	{
		// Any number other than 2 or 3, including 1, resolves to statusImage1.
		Image statusImage = statusImage1;
		switch (number)
		{
		case 2:	statusImage = statusImage2;	break;
		case 3:	statusImage = statusImage3;	break;
		}
		return statusImage;
	}
}
