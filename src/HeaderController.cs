/*
 * Keeps the header bar in step with DataManager. Once per second, after a 0.1 s delay, it
 * refreshes the stamina countdown, slider and text. It redraws the name, rank, money, diamonds and
 * experience only when DataManager flags changed user info, and then clears that flag. Nothing is
 * shown until user info has loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeaderController : MonoBehaviour {

    [SerializeField]
    private Text playerNameText;
    [SerializeField]
    private RankSpriteNumber playerRank;
    [SerializeField]
    private Slider expSlider;
    [SerializeField]
    private Text expText;
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private Text diamondText;
    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Text staminaText;
    [SerializeField]
    private Slider staminaSlider;

	// Use this for initialization
	void Start () {
        expSlider.maxValue = 1;
        expSlider.minValue = 0;
        staminaSlider.maxValue = 1;
        staminaSlider.minValue = 0;

        // The method is invoked by name, so renaming UIReflection would silently stop the updates.
        InvokeRepeating("UIReflection", 0.1f, 1);
	}

    private void UIReflection()
    {
        // ローカルデータ読み込み完了するまでは処理しない
        if (DataManager.Instance.UserInfoLoadCompleted == false)
        {
            return;
        }

        // スタミナ回復時間更新
        var ts = new System.TimeSpan(0, 0, Mathf.FloorToInt(DataManager.Instance.NextStaminaRepair));
        timeText.text = Utility.GetCountDownString(ts);
        var stamina = DataManager.Instance.Stamina;
        var maxStamina = DataManager.Instance.MaxStamina;
        // A zero max stamina would divide by zero, so the slider is set to 0 in that case;
        // otherwise, 5 of 20 gives 0.25.
        if(maxStamina > 0)
        {
            staminaSlider.value = (float)stamina / maxStamina;
        }
        else
        {
            staminaSlider.value = 0;
        }
        staminaText.text = String.Format("{0} / {1}", stamina, maxStamina);

        if (DataManager.Instance.IsUpdateUserInfo)
        {
            // The flag is cleared before redrawing, so one change produces one redraw.
            DataManager.Instance.IsUpdateUserInfo = false;
            ReflectionHeaderInfo();
        }
    }

    public void ReflectionHeaderInfo()
    {
        playerNameText.text = DataManager.Instance.NickName;
        playerRank.SetRank(DataManager.Instance.PlayerLevel);

        ReflectionMoney();
        ReflectionDia();
        ReflectionExp();
    }

    public void ReflectionExp()
    {
        var currentExp = DataManager.Instance.Exp;
        var nextExp = DataManager.Instance.NextExp;
        // Progress is current exp over current plus remaining, rounded to two places: 30 earned
        // and 70 to go gives 0.3. With no remaining exp the bar is full and the text shows a dash.
        var totalExp = currentExp + nextExp;

        if (nextExp > 0 && totalExp > 0)
        {
            expSlider.value = (float)Math.Round( (double)currentExp / totalExp, 2);
        }
        else
        {
            expSlider.value = 1;
        }

        expText.text = nextExp <= 0 ? "-" : nextExp.ToString();
    }

    public void ReflectionMoney()
    {
        moneyText.text = DataManager.Instance.Money.ToString("N0");
    }

    public void ReflectionDia()
    {
        diamondText.text = DataManager.Instance.Dia.ToString();
    }

    public void ConsumptionButtonTapped()
    {
        // スタミナ消費
        DataManager.Instance.StaminaConsumption(1);
    }

    public void RepairButtonTapped()
    {
        // スタミナ回復
        DataManager.Instance.StaminaRepair();
    }
}
