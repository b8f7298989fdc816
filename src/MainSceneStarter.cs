/*
 * Shows pending notices one after another when the main scene starts: a helper friend-point
 * reward, then one combined list of login bonuses, then the information view if the title screen
 * asked for it. Each notice is reset in DataManager after its modal closes, so it is shown only
 * once.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class MainSceneStarter : MonoBehaviour
{
    private IEnumerator Start()
    {
        if (Singleton<DataManager>.Instance.HelpFriendPoint > 0)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(string.Format("\n助っ人報酬として\nフレンドポイント{0}獲得", Singleton<DataManager>.Instance.HelpFriendPoint), "OK"));
            }
            Singleton<DataManager>.Instance.ResetHelpFriendPoint();

            yield return new WaitForEndOfFrame();
        }

        // Each bonus adds its name, its day number and one reward line chosen by reward type,
        // followed by a blank line. An unknown type adds no reward line, and the list ends with a
        // note about the present box.
        if (Singleton<DataManager>.Instance.LoginBonusList.Count > 0)
        {
            StringBuilder builder = new StringBuilder();
            foreach (LoginBonusData bonus in Singleton<DataManager>.Instance.LoginBonusList)
            {
                builder.AppendLine(bonus.MasterData.name);

                builder.AppendLine(string.Format("{0}日目", bonus.AddNo));

                switch (bonus.InfoMasterData.reward_type)
                {
                    case (int)NLConstant.RewardType.Character:
                        builder.AppendLine(string.Format("スラマー:{0}獲得", bonus.UnitCharacter.CharacterParam.name));
                        break;
                    case (int)NLConstant.RewardType.GameMoney:
                        builder.AppendLine(string.Format("{0}G獲得", bonus.InfoMasterData.num));
                        break;
                    case (int)NLConstant.RewardType.PaidMoney:
                        builder.AppendLine(string.Format("ダイヤ{0}個獲得", bonus.InfoMasterData.num));
                        break;
                    case (int)NLConstant.RewardType.FriendPoint:
                        builder.AppendLine(string.Format("フレンドポイント{0}獲得", bonus.InfoMasterData.num));
                        break;
                    default:
                        break;
                }

                builder.AppendLine();
            }

            builder.AppendLine("プレゼントBOXから受け取れます");

            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(builder.ToString(), "OK"));
            }

            Singleton<DataManager>.Instance.ResetLoginBonus();

            yield return new WaitForEndOfFrame();
        }

        if (Singleton<DataManager>.Instance.ShowInformationFlg == true)
        {
            // Cleared before the view opens, so the information view appears only once per start
            // from the title screen.
            Singleton<DataManager>.Instance.ShowInformationFlg = false;
            Singleton<UIModalManager>.Instance.ShowInformationView();
        }
    }

    private void Update()
    {

    }
}
