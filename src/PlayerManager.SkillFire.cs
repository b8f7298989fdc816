/*
 * Runs a player's skill as a coroutine. SkillFire looks up the attacker for a player number and
 * continues only when the attacker passes the truth test and reports SkillReady. It then plays the
 * skill voice and cut-in, waits 2.8 seconds, calls the attacker's own SkillFire and picks a
 * private SkillN routine by SkillId. The chosen routine is started through this component's
 * StartCoroutine and awaited, so anything yielding on SkillFire resumes only after the skill's
 * waits and animations end. The routines find players through GetPlayersOfAttribute, GetAllPlayers
 * or GetTypePlayers, enemies through the EnemyManager singleton and slammer pieces through the
 * CoinSlammerManager singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PlayerManager : Singleton<PlayerManager>
{
    #region スキル攻撃

    /// <summary>
    /// スキル発動
    /// </summary>
    public IEnumerator SkillFire(int playerNo)
    {
        // 攻撃者情報取得
        var attacker = GetAttacker(playerNo);

        // 攻撃者情報がnull出ない場合
        if (attacker && attacker.SkillReady)
        {
            // The voice and cut-in start before the fixed wait, so their presentation runs during
            // the pause and nothing in the game state has changed yet.
            attacker.VoiceSkill();
            this.ShowSkillCutIn(playerNo, attacker.SkillName, attacker.SkillDetailText);
            // Every ready skill pays this 2.8-second delay before any effect, so a caller yielding
            // on SkillFire waits at least this long even when the chosen routine does almost
            // nothing.
            yield return new WaitForSeconds(2.8f);
            // The attacker's own SkillFire runs before the routine is chosen and started, so any
            // attacker state it changes is already in place when the routine reads the attacker,
            // for example PlayerAttack in the damage skills.
            attacker.SkillFire();
            // Stays null for an id with no case, and the null check below then skips the effect;
            // the voice, cut-in, wait and attacker SkillFire have already run by then.
            IEnumerator skillAction = null;

            // Each case only creates the enumerator, and no code in a SkillN body runs until
            // StartCoroutine below. For example, SkillId 18 stores the Skill18 enumerator, which
            // later grows slammers, waits a second and hits the enemies.
            switch (attacker.SkillId) {
                case 1:
                    skillAction = this.Skill1(attacker);
                    break;

                case 2:
                    skillAction = this.Skill2(attacker);
                    break;

                case 3:
                    skillAction = this.Skill3(attacker);
                    break;

                case 4:
                    skillAction = this.Skill4(attacker);
                    break;

                case 5:
                    skillAction = this.Skill5(attacker);
                    break;

                case 6:
                    skillAction = this.Skill6(attacker);
                    break;

                case 7:
                    skillAction = this.Skill7(attacker);
                    break;

                case 8:
                    skillAction = this.Skill8(attacker);
                    break;

                case 9:
                    skillAction = this.Skill9(attacker);
                    break;

                case 10:
                    skillAction = this.Skill10(attacker);
                    break;

                case 11:
                    skillAction = this.Skill11(attacker);
                    break;

                case 12:
                    skillAction = this.Skill12(attacker);
                    break;

                case 13:
                    skillAction = this.Skill13(attacker);
                    break;

                case 14:
                    skillAction = this.Skill14(attacker);
                    break;

                case 15:
                    skillAction = this.Skill15(attacker);
                    break;

                case 16:
                    skillAction = this.Skill16(attacker);
                    break;

                case 17:
                    skillAction = this.Skill17(attacker);
                    break;

                case 18:
                    skillAction = this.Skill18(attacker);
                    break;

                case 19:
                    skillAction = this.Skill19(attacker);
                    break;

                case 20:
                    skillAction = this.Skill20(attacker);
                    break;

                case 21:
                    skillAction = this.Skill21(attacker);
                    break;

                case 22:
                    skillAction = this.Skill22(attacker);
                    break;

                case 23:
                    skillAction = this.Skill23(attacker);
                    break;

                case 24:
                    skillAction = this.Skill24(attacker);
                    break;

                case 25:
                    skillAction = this.Skill25(attacker);
                    break;

                case 26:
                    skillAction = this.Skill26(attacker);
                    break;

                case 27:
                    skillAction = this.Skill27(attacker);
                    break;

                case 28:
                    skillAction = this.Skill28(attacker);
                    break;

                case 29:
                    skillAction = this.Skill29(attacker);
                    break;

                case 30:
                    skillAction = this.Skill30(attacker);
                    break;

                case 31:
                    skillAction = this.Skill31(attacker);
                    break;

                case 32:
                    skillAction = this.Skill32(attacker);
                    break;

                case 33:
                    skillAction = this.Skill33(attacker);
                    break;

                case 34:
                    skillAction = this.Skill34(attacker);
                    break;

                case 35:
                    skillAction = this.Skill35(attacker);
                    break;

                case 36:
                    skillAction = this.Skill36(attacker);
                    break;

                case 37:
                    skillAction = this.Skill37(attacker);
                    break;

                case 38:
                    skillAction = this.Skill38(attacker);
                    break;

                case 39:
                    skillAction = this.Skill39(attacker);
                    break;

                case 40:
                    skillAction = this.Skill40(attacker);
                    break;

                case 41:
                    skillAction = this.Skill41(attacker);
                    break;

                case 42:
                    skillAction = this.Skill42(attacker);
                    break;

                case 43:
                    skillAction = this.Skill43(attacker);
                    break;

                case 44:
                    skillAction = this.Skill44(attacker);
                    break;

                case 45:
                    skillAction = this.Skill45(attacker);
                    break;

                case 46:
                    skillAction = this.Skill46(attacker);
                    break;

                case 47:
                    skillAction = this.Skill47(attacker);
                    break;

                case 48:
                    skillAction = this.Skill48(attacker);
                    break;

                case 49:
                    skillAction = this.Skill49(attacker);
                    break;

                case 50:
                    skillAction = this.Skill50(attacker);
                    break;

                case 51:
                    skillAction = this.Skill51(attacker);
                    break;

                case 52:
                    skillAction = this.Skill52(attacker);
                    break;

                case 53:
                    skillAction = this.Skill53(attacker);
                    break;

                case 54:
                    skillAction = this.Skill54(attacker);
                    break;

                case 55:
                    skillAction = this.Skill55(attacker);
                    break;

                case 56:
                    skillAction = this.Skill56(attacker);
                    break;

                case 57:
                    skillAction = this.Skill57(attacker);
                    break;

                case 58:
                    skillAction = this.Skill58(attacker);
                    break;

                case 59:
                    skillAction = this.Skill59(attacker);
                    break;

                case 60:
                    skillAction = this.Skill60(attacker);
                    break;

                case 61:
                    skillAction = this.Skill61(attacker);
                    break;

                case 62:
                    skillAction = this.Skill62(attacker);
                    break;

                case 63:
                    skillAction = this.Skill63(attacker);
                    break;

                case 64:
                    skillAction = this.Skill64(attacker);
                    break;

                case 65:
                    skillAction = this.Skill65(attacker);
                    break;

                case 66:
                    skillAction = this.Skill66(attacker);
                    break;

                case 67:
                    skillAction = this.Skill67(attacker);
                    break;

                case 68:
                    skillAction = this.Skill68(attacker);
                    break;

                case 69:
                    skillAction = this.Skill69(attacker);
                    break;

                case 70:
                    skillAction = this.Skill70(attacker);
                    break;

                case 71:
                    skillAction = this.Skill71(attacker);
                    break;

                case 72:
                    skillAction = this.Skill72(attacker);
                    break;

                case 73:
                    skillAction = this.Skill73(attacker);
                    break;

                case 74:
                    skillAction = this.Skill74(attacker);
                    break;

                case 75:
                    skillAction = this.Skill75(attacker);
                    break;

                case 76:
                    skillAction = this.Skill76(attacker);
                    break;

                case 77:
                    skillAction = this.Skill77(attacker);
                    break;

                case 78:
                    skillAction = this.Skill78(attacker);
                    break;

                case 79:
                    skillAction = this.Skill79(attacker);
                    break;

                case 80:
                    skillAction = this.Skill80(attacker);
                    break;

                case 81:
                    skillAction = this.Skill81(attacker);
                    break;

                case 82:
                    skillAction = this.Skill82(attacker);
                    break;

                case 83:
                    skillAction = this.Skill83(attacker);
                    break;

                case 84:
                    skillAction = this.Skill84(attacker);
                    break;

                case 85:
                    skillAction = this.Skill85(attacker);
                    break;

                case 86:
                    skillAction = this.Skill86(attacker);
                    break;

                case 87:
                    skillAction = this.Skill87(attacker);
                    break;

                case 88:
                    skillAction = this.Skill88(attacker);
                    break;

                case 89:
                    skillAction = this.Skill89(attacker);
                    break;

                case 90:
                    skillAction = this.Skill90(attacker);
                    break;

                case 91:
                    skillAction = this.Skill91(attacker);
                    break;

                case 92:
                    skillAction = this.Skill92(attacker);
                    break;

                case 93:
                    skillAction = this.Skill93(attacker);
                    break;

                case 94:
                    skillAction = this.Skill94(attacker);
                    break;

                case 95:
                    skillAction = this.Skill95(attacker);
                    break;

                case 96:
                    skillAction = this.Skill96(attacker);
                    break;

                case 97:
                    skillAction = this.Skill97(attacker);
                    break;

                case 98:
                    skillAction = this.Skill98(attacker);
                    break;

                case 99:
                    skillAction = this.Skill99(attacker);
                    break;

                case 100:
                    skillAction = this.Skill100(attacker);
                    break;

                case 101:
                    skillAction = this.Skill101(attacker);
                    break;

                case 102:
                    skillAction = this.Skill102(attacker);
                    break;

                case 103:
                    skillAction = this.Skill103(attacker);
                    break;

                case 104:
                    skillAction = this.Skill104(attacker);
                    break;

                case 105:
                    skillAction = this.Skill105(attacker);
                    break;

                case 106:
                    skillAction = this.Skill106(attacker);
                    break;

                case 107:
                    skillAction = this.Skill107(attacker);
                    break;

                case 108:
                    skillAction = this.Skill108(attacker);
                    break;

                case 109:
                    skillAction = this.Skill109(attacker);
                    break;

                case 110:
                    skillAction = this.Skill110(attacker);
                    break;

                case 111:
                    skillAction = this.Skill111(attacker);
                    break;

                case 112:
                    skillAction = this.Skill112(attacker);
                    break;

                case 113:
                    skillAction = this.Skill113(attacker);
                    break;

                case 114:
                    skillAction = this.Skill114(attacker);
                    break;

                case 115:
                    skillAction = this.Skill115(attacker);
                    break;

                case 116:
                    skillAction = this.Skill116(attacker);
                    break;

                case 117:
                    skillAction = this.Skill117(attacker);
                    break;

                case 118:
                    skillAction = this.Skill118(attacker);
                    break;

                case 119:
                    skillAction = this.Skill119(attacker);
                    break;

                case 120:
                    skillAction = this.Skill120(attacker);
                    break;

                case 121:
                    skillAction = this.Skill121(attacker);
                    break;

                case 122:
                    skillAction = this.Skill122(attacker);
                    break;

                case 123:
                    skillAction = this.Skill123(attacker);
                    break;

                case 124:
                    skillAction = this.Skill124(attacker);
                    break;

                case 125:
                    skillAction = this.Skill125(attacker);
                    break;

                case 126:
                    skillAction = this.Skill126(attacker);
                    break;

                case 127:
                    skillAction = this.Skill127(attacker);
                    break;

                case 128:
                    skillAction = this.Skill128(attacker);
                    break;

                case 129:
                    skillAction = this.Skill129(attacker);
                    break;

                case 130:
                    skillAction = this.Skill130(attacker);
                    break;

                case 131:
                    skillAction = this.Skill131(attacker);
                    break;

                case 132:
                    skillAction = this.Skill132(attacker);
                    break;

                case 133:
                    skillAction = this.Skill133(attacker);
                    break;

                case 134:
                    skillAction = this.Skill134(attacker);
                    break;

                case 135:
                    skillAction = this.Skill135(attacker);
                    break;

                case 136:
                    skillAction = this.Skill136(attacker);
                    break;

                case 137:
                    skillAction = this.Skill137(attacker);
                    break;

                case 138:
                    skillAction = this.Skill138(attacker);
                    break;

                case 139:
                    skillAction = this.Skill139(attacker);
                    break;

                case 140:
                    skillAction = this.Skill140(attacker);
                    break;

                case 141:
                    skillAction = this.Skill141(attacker);
                    break;

                case 142:
                    skillAction = this.Skill142(attacker);
                    break;

                case 143:
                    skillAction = this.Skill143(attacker);
                    break;

                case 144:
                    skillAction = this.Skill144(attacker);
                    break;

                case 145:
                    skillAction = this.Skill145(attacker);
                    break;

                case 146:
                    skillAction = this.Skill146(attacker);
                    break;

                case 147:
                    skillAction = this.Skill147(attacker);
                    break;

                case 148:
                    skillAction = this.Skill148(attacker);
                    break;

                case 149:
                    skillAction = this.Skill149(attacker);
                    break;

                case 150:
                    skillAction = this.Skill150(attacker);
                    break;

                case 151:
                    skillAction = this.Skill151(attacker);
                    break;

                case 152:
                    skillAction = this.Skill152(attacker);
                    break;

                case 153:
                    skillAction = this.Skill153(attacker);
                    break;

                case 154:
                    skillAction = this.Skill154(attacker);
                    break;

                case 155:
                    skillAction = this.Skill155(attacker);
                    break;

                case 156:
                    skillAction = this.Skill156(attacker);
                    break;

                case 157:
                    skillAction = this.Skill157(attacker);
                    break;

                case 158:
                    skillAction = this.Skill158(attacker);
                    break;

                case 159:
                    skillAction = this.Skill159(attacker);
                    break;

                case 160:
                    skillAction = this.Skill160(attacker);
                    break;

                case 161:
                    skillAction = this.Skill161(attacker);
                    break;

                case 162:
                    skillAction = this.Skill162(attacker);
                    break;

                case 163:
                    skillAction = this.Skill163(attacker);
                    break;

                case 164:
                    skillAction = this.Skill164(attacker);
                    break;

                case 165:
                    skillAction = this.Skill165(attacker);
                    break;

                case 166:
                    skillAction = this.Skill166(attacker);
                    break;

                case 167:
                    skillAction = this.Skill167(attacker);
                    break;
                    
                case 168:
                    skillAction = this.Skill168(attacker);
                    break;

                case 169:
                    skillAction = this.Skill169(attacker);
                    break;

                case 170:
                    skillAction = this.Skill170(attacker);
                    break;

                case 172:
                    skillAction = this.Skill172(attacker);
                    break;

                case 173:
                    skillAction = this.Skill173(attacker);
                    break;

                case 174:
                    skillAction = this.Skill174(attacker);
                    break;

                case 175:
                    skillAction = this.Skill175(attacker);
                    break;

                case 176:
                    skillAction = this.Skill176(attacker);
                    break;

                case 177:
                    skillAction = this.Skill177(attacker);
                    break;

                case 178:
                    skillAction = this.Skill178(attacker);
                    break;

                case 179:
                    skillAction = this.Skill179(attacker);
                    break;

                case 180:
                    skillAction = this.Skill180(attacker);
                    break;

                case 181:
                    skillAction = this.Skill181(attacker);
                    break;

                case 182:
                    skillAction = this.Skill182(attacker);
                    break;

                case 183:
                    skillAction = this.Skill183(attacker);
                    break;

                case 184:
                    skillAction = this.Skill184(attacker);
                    break;

                case 185:
                    skillAction = this.Skill185(attacker);
                    break;

                case 186:
                    skillAction = this.Skill186(attacker);
                    break;

                case 187:
                    skillAction = this.Skill187(attacker);
                    break;

                case 188:
                    skillAction = this.Skill188(attacker);
                    break;

                case 189:
                    skillAction = this.Skill189(attacker);
                    break;

                case 190:
                    skillAction = this.Skill190(attacker);
                    break;

                case 191:
                    skillAction = this.Skill191(attacker);
                    break;

                case 192:
                    skillAction = this.Skill192(attacker);
                    break;

                case 193:
                    skillAction = this.Skill193(attacker);
                    break;

                case 194:
                    skillAction = this.Skill194(attacker);
                    break;

                case 195:
                    skillAction = this.Skill195(attacker);
                    break;

                case 196:
                    skillAction = this.Skill196(attacker);
                    break;

                case 197:
                    skillAction = this.Skill197(attacker);
                    break;

                case 198:
                    skillAction = this.Skill198(attacker);
                    break;

                case 199:
                    skillAction = this.Skill199(attacker);
                    break;

                case 200:
                    skillAction = this.Skill200(attacker);
                    break;

                case 201:
                    skillAction = this.Skill201(attacker);
                    break;

                case 202:
                    skillAction = this.Skill202(attacker);
                    break;

                case 203:
                    skillAction = this.Skill203(attacker);
                    break;

                case 204:
                    skillAction = this.Skill204(attacker);
                    break;

                case 205:
                    skillAction = this.Skill205(attacker);
                    break;

                case 206:
                    skillAction = this.Skill206(attacker);
                    break;

                case 207:
                    skillAction = this.Skill207(attacker);
                    break;

                case 208:
                    skillAction = this.Skill208(attacker);
                    break;

                // Ids without a case land here and leave skillAction null, so SkillFire ends after
                // the presentation with no skill effect.
                default:
                    break;
            }

            // 攻撃行動処理
            if (skillAction != null)
            {
                // Yielding on the started coroutine makes SkillFire wait for the whole skill,
                // including its nested waits, slammer changes and attack animations, instead of
                // returning while they still run.
                yield return this.StartCoroutine(skillAction);
            }
        }
    }

    /// <summary>
    /// Gives each player returned for attribute 1 an Attack buff of 0.1, with 2 as the last
    /// argument, then pauses. Skills 2 and 3 use 0.15 and 0.2, and Skills 4 to 12 repeat the same
    /// three strengths for attributes 0, 3 and 2.
    /// </summary>
    private IEnumerator Skill1(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(1);

        // リストループ
        foreach (var player in targets) {
            // When the list is empty no buff is applied, but the pause below still runs.
            player.AddBuff(SlammerStatusTypes.Attack, 0.1f, 2);
        }
        // The half-second pause runs whether or not any player matched, so these buff skills
        // always take at least this long.
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Same group as Skill1, attribute 1, with the middle strength of 0.15.
    /// </summary>
    private IEnumerator Skill2(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(1);

        // リストループ
        foreach (var player in targets) {
            // The buff value is the only thing that separates this routine from Skill1 and Skill3.
            player.AddBuff(SlammerStatusTypes.Attack, 0.15f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Strongest of the attribute 1 buffs, at 0.2.
    /// </summary>
    private IEnumerator Skill3(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(1);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.2f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Begins the attribute 0 set. The target group changes only through the number passed to
    /// GetPlayersOfAttribute, and the strength steps 0.1, 0.15 and 0.2 as in Skills 1 to 3.
    /// </summary>
    private IEnumerator Skill4(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(0);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.1f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Attribute 0 with the 0.15 strength.
    /// </summary>
    private IEnumerator Skill5(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(0);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.15f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Attribute 0 with the 0.2 strength.
    /// </summary>
    private IEnumerator Skill6(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(0);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.2f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Begins the attribute 3 set with 0.1. Skill21 later buffs this same attribute more strongly.
    /// </summary>
    private IEnumerator Skill7(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(3);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.1f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Attribute 3 with the 0.15 strength.
    /// </summary>
    private IEnumerator Skill8(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(3);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.15f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Attribute 3 with the 0.2 strength.
    /// </summary>
    private IEnumerator Skill9(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(3);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.2f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Begins the attribute 2 set with 0.1.
    /// </summary>
    private IEnumerator Skill10(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(2);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.1f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Attribute 2 with the 0.15 strength.
    /// </summary>
    private IEnumerator Skill11(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(2);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.15f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Attribute 2 with the 0.2 strength, the last of the twelve attribute buff routines.
    /// </summary>
    private IEnumerator Skill12(SlammerPlayer attacker)
    {
        // 指定属性の対象者取得
        var targets = this.GetPlayersOfAttribute(2);

        // リストループ
        foreach (var player in targets) {
            player.AddBuff(SlammerStatusTypes.Attack, 0.2f, 2);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Hits each enemy from GetAllEnemies for 1.0 times the attacker's PlayerAttack, passing -1 as
    /// the third CalculationDamage argument. Skills 14 to 17 differ only in that argument (1, 0, 3
    /// and 2), and Skill32 repeats Skill15's arguments.
    /// </summary>
    private IEnumerator Skill13(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        // Damage for each target is worked out in the loop before any animation starts, so every
        // amount is based on the attacker and enemy state at this moment and not on the state
        // after earlier hits.
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            // Each entry pairs one enemy with its own computed damage, so a single
            // AttackDamageAction call can carry a different amount per target.
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 1.0f, -1, attacker, target, false)));
        }
        // The attack action is started even when GetAllEnemies returned nothing, in which case it
        // receives an empty list.
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same all-enemy 1.0 attack as Skill13, with 1 as the third argument.
    /// </summary>
    private IEnumerator Skill14(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 1.0f, 1, attacker, target, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same all-enemy 1.0 attack, with 0 as the third argument.
    /// </summary>
    private IEnumerator Skill15(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 1.0f, 0, attacker, target, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same all-enemy 1.0 attack, with 3 as the third argument.
    /// </summary>
    private IEnumerator Skill16(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 1.0f, 3, attacker, target, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }    

    /// <summary>
    /// Same all-enemy 1.0 attack, with 2 as the third argument.
    /// </summary>
    private IEnumerator Skill17(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 1.0f, 2, attacker, target, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Runs ChangeBigSlammer with the two Byakko slammer types and 2 and 5, waits one second, then
    /// hits each enemy for 4.0 times PlayerAttack with 1 as the third argument. That is the largest
    /// multiplier among the PlayerAttack-based skills here.
    /// </summary>
    private IEnumerator Skill18(SlammerPlayer attacker)
    {
        // The slammer change is awaited, so the damage below is computed only after it has
        // finished.
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeBigSlammer(CoinSlammerTypes.AttributeNormalByakko, CoinSlammerTypes.AttributeBigByakko, 2, 5));
        // The one-second pause separates the slammer change from the attack, and the total skill
        // time grows by this amount.
        yield return new WaitForSeconds(1.0f);
        // Enemies are fetched only after the slammer change and the pause, so the list reflects
        // enemies as they stand at that point.
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            // Example: with PlayerAttack 100, the base handed to CalculationDamage is the same 100
            // as in Skill14, but the multiplier is 4.0 instead of 1.0.
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 4.0f, 1, attacker, target, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Damages one enemy picked by GetSingleTarget(-1), then adds chain bonus slammers twice with 2
    /// and 5 and ends with a short pause.
    /// </summary>
    private IEnumerator Skill19(SlammerPlayer attacker)
    {
        var target = Singleton<EnemyManager>.Instance.GetSingleTarget(-1);
        var targetInfos = new List<PlayerAttackDamageInfo>();
        // Unlike the other damage skills, the base is MaxHp cast to double and no multiplier is
        // passed, so a different CalculationDamage overload is called; the attacker's PlayerAttack
        // is not used at all.
        targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage((double)MaxHp, -1, attacker, target, false)));
        // Only one entry is in the list, so the attack action animates a single target.
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
        // Each AddChainBonusSlammer call is awaited before the next starts, so the two additions
        // run one after the other and only after the attack animation has ended.
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(2, 5));
        // The closing 0.1-second pause is the last step before control goes back to SkillFire.
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Damages each enemy of the woman types known to BattleBridgeManager by a share of that
    /// enemy's HP, where the share grows with how many players are of the man types. The skill ends
    /// with no effect and no wait when either group is empty.
    /// </summary>
    private IEnumerator Skill20(SlammerPlayer attacker)
    {
        var enemyTargets = Singleton<EnemyManager>.Instance.GetTypeEnemies(Singleton<BattleBridgeManager>.Instance.GetWomanTypes());
        var playerTargets = this.GetTypePlayers(Singleton<BattleBridgeManager>.Instance.GetManTypes());
        // Both lists are fetched before either check, and an empty enemy list is tested first.
        if (enemyTargets.Count == 0) {
            yield break;
        }
        if (playerTargets.Count == 0) {
            yield break;
        }
        // Each extra matching player adds 0.05 to a 0.2 base. One player gives 0.2; three players
        // give 0.2 + 0.05 × 2 = 0.3, so an enemy with HP 1000 takes Utility.Round of about 300.
        // Nothing here caps the ratio.
        var ratio = 0.2 + 0.05 * (playerTargets.Count - 1);
        var targetInfos = new List<PlayerAttackDamageInfo>();
        foreach (var target in enemyTargets) {
            // This bypasses CalculationDamage, so the amount depends only on the enemy's HP and
            // the ratio, not on the attacker's attack. It is tagged DamageAttributeTypes.Normal,
            // with -1 and false as the other fields.
            targetInfos.Add(new PlayerAttackDamageInfo(target, new AttackDamageInfo(Utility.Round(target.HP * ratio), -1, DamageAttributeTypes.Normal, false)));
        }
        // All matched enemies are hit in one attack action, each with its own HP-based amount.
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Adds chain bonus slammers twice with 3 and 10, then gives attribute 3 players a 0.3 Attack
    /// buff with 3 as the last argument, which is stronger on both numbers than Skills 7 to 9.
    /// </summary>
    private IEnumerator Skill21(SlammerPlayer attacker)
    {
        // The two slammer additions are awaited in turn, so the buff below is applied only after
        // both have finished.
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 10));
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(3, 10));
        var targets = this.GetPlayersOfAttribute(3);

        // リストループ
        foreach (var player in targets) {
            // Compared with Skill9 for the same attribute, the value rises from 0.2 to 0.3 and the
            // last argument from 2 to 3.
            player.AddBuff(SlammerStatusTypes.Attack, 0.3f, 3);
        }
        // The pause runs even when no attribute 3 player exists, and the slammer additions above
        // have already taken effect by then.
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Runs ChangeSlammer with the normal Suzaku type and the Heal type, then gives every player
    /// from GetAllPlayers a Heal buff of 1.0 with 2 as the last argument.
    /// </summary>
    private IEnumerator Skill22(SlammerPlayer attacker)
    {
        // The slammer change is awaited before the player list is read, so it is finished before
        // any buff is applied.
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.AttributeNormalSuzaku, CoinSlammerTypes.Heal, null));
        var targets = this.GetAllPlayers();
        // The half-second pause sits inside this check, so with no players the skill ends as soon
        // as the slammer change finishes.
        if (targets.Count > 0) {
            foreach (var player in targets) {
                player.AddBuff(SlammerStatusTypes.Heal, 1.0f, 2);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Runs ChangeSlammer twice with the normal Genbu type as the second argument, first with
    /// Jammer and then with Decay. There is no pause afterward, so the skill takes only as long as
    /// the two changes.
    /// </summary>
    private IEnumerator Skill23(SlammerPlayer attacker)
    {
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu, null));
        // This call starts only after the Jammer change has finished, so the two changes never
        // overlap.
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Decay, CoinSlammerTypes.AttributeNormalGenbu, null));
    }

    /// <summary>
    /// Applies one of two mirrored Attack and Heal buff-and-debuff pairs to every player, picked at
    /// random. It returns at once with no wait when there are no players.
    /// </summary>
    private IEnumerator Skill24(SlammerPlayer attacker)
    {
        var targets = this.GetAllPlayers();
        if (targets.Count == 0) {
            yield break;
        }
        // UnityEngine.Random.value lies between 0 and 1, so this branch is taken when the draw is
        // above 0.5, about half the time; a draw of exactly 0.5 goes to the else branch.
        if (UnityEngine.Random.value > 0.5f) {
            foreach (var player in targets) {
                // Attack gets a 1.5 buff here and Heal a 0.5 debuff below, both with 1 as the last
                // argument. The other branch swaps which status gets the buff and which the
                // debuff, keeping the same numbers.
                player.AddBuff(SlammerStatusTypes.Attack, 1.5f, 1);
            }
            // The pause between the two loops applies the changes one after another. Either branch
            // takes one second in total.
            yield return new WaitForSeconds(0.5f);
            foreach (var player in targets) {
                player.AddDebuff(SlammerStatusTypes.Heal, 0.5f, 1);
            }
            yield return new WaitForSeconds(0.5f);
        }
        else {
            // Mirror of the first branch: Attack is lowered with 0.5, then Heal is raised with
            // 1.5.
            foreach (var player in targets) {
                player.AddDebuff(SlammerStatusTypes.Attack, 0.5f, 1);
            }
            yield return new WaitForSeconds(0.5f);
            foreach (var player in targets) {
                player.AddBuff(SlammerStatusTypes.Heal, 1.5f, 1);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Buffs only the attacker, not its team, with AddGaugeRandomMember at 1.0 and 1 as the last
    /// argument, then pauses for half a second.
    /// </summary>
    private IEnumerator Skill25(SlammerPlayer attacker)
    {
        attacker.AddBuff(SlammerStatusTypes.AddGaugeRandomMember, 1.0f, 1);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Applies a Level1 poison to one enemy from GetSingleTarget(-1), passing 3, 1.0 and null to
    /// the poison factory. Skills 27 and 28 change only the level to Level2 and Level3.
    /// </summary>
    private IEnumerator Skill26(SlammerPlayer attacker)
    {
        var target = Singleton<EnemyManager>.Instance.GetSingleTarget(-1);
        var targetInfos = new List<PlayerStatusAttackDamageInfo>();
        // The entry carries a status effect built by StatusAttackDamageInfo instead of a damage
        // amount, which is why it uses the status info types rather than PlayerAttackDamageInfo.
        targetInfos.Add(new PlayerStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level1, 3, 1.0f, null)));
        // The status attack action is awaited, so the skill ends when that animation ends and
        // needs no separate pause.
        yield return StartCoroutine(attacker.StatusAttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same single-target poison as Skill26, at Level2.
    /// </summary>
    private IEnumerator Skill27(SlammerPlayer attacker)
    {
        var target = Singleton<EnemyManager>.Instance.GetSingleTarget(-1);
        var targetInfos = new List<PlayerStatusAttackDamageInfo>();
        targetInfos.Add(new PlayerStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level2, 3, 1.0f, null)));
        yield return StartCoroutine(attacker.StatusAttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same single-target poison as Skill26, at Level3.
    /// </summary>
    private IEnumerator Skill28(SlammerPlayer attacker)
    {
        var target = Singleton<EnemyManager>.Instance.GetSingleTarget(-1);
        var targetInfos = new List<PlayerStatusAttackDamageInfo>();
        targetInfos.Add(new PlayerStatusAttackDamageInfo(target, StatusAttackDamageInfo.CreatePoisonAttackDamageInfo(PoisonTypes.Level3, 3, 1.0f, null)));
        yield return StartCoroutine(attacker.StatusAttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Runs only the Jammer-to-Genbu ChangeSlammer call that Skill23 begins with, without its Decay
    /// step. Skills 30 and 31 contain the same single call, so those three ids have the same
    /// effect.
    /// </summary>
    private IEnumerator Skill29(SlammerPlayer attacker)
    {
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu, null));
    }

    /// <summary>
    /// Same body as Skill29.
    /// </summary>
    private IEnumerator Skill30(SlammerPlayer attacker)
    {
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu, null));
    }

    /// <summary>
    /// Same body as Skill29.
    /// </summary>
    private IEnumerator Skill31(SlammerPlayer attacker)
    {
        yield return this.StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(CoinSlammerTypes.Jammer, CoinSlammerTypes.AttributeNormalGenbu, null));
    }

    /// <summary>
    /// Same targets and arguments as Skill15: each enemy takes 1.0 times PlayerAttack with 0 as the
    /// third argument.
    /// </summary>
    private IEnumerator Skill32(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 1.0f, 0, attacker, target, false)));
        }
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    /// <summary>
    /// Same as Skill32 but with a 2.0 multiplier. For example, with PlayerAttack 100 the base
    /// passed to CalculationDamage is still 100, and only the 2.0 factor sets it apart from
    /// Skill32.
    /// </summary>
    private IEnumerator Skill33(SlammerPlayer attacker)
    {
        // 攻撃対象者取得
        var targets = Singleton<EnemyManager>.Instance.GetAllEnemies();
        var targetInfos = new List<PlayerAttackDamageInfo>();

        // リストループ
        foreach (var target in targets) {
            // The multiplier is the only argument that differs from Skill32, so any change to
            // CalculationDamage affects both skills the same way.
            targetInfos.Add(new PlayerAttackDamageInfo(target, this.CalculationDamage(attacker.PlayerAttack, 2.0f, 0, attacker, target, false)));
        }
        // As in the other all-enemy skills, the action is started even when the enemy list is
        // empty.
        yield return StartCoroutine(attacker.AttackDamageAction(targetInfos));
    }

    #endregion
}
