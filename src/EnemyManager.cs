/*
 * Runs the enemy side of a wave-based battle. It builds the wave's EnemyComponents from
 * BattleData, plays their entrance, and drives each battle phase as a Unity coroutine that the
 * battle flow starts and waits on: pre-actions, per-turn actions, damage over turn, counters and
 * deaths. Each phase takes a snapshot of living enemies with GetAllEnemies, maps an enemy's chosen
 * EnemyActionTypes value to a routine through Attack, runs it, hides the action message, and stops
 * early once PlayerManager reports the player dead. The action routines share helpers that show a
 * timed message, compute damage with CalculationDamage, and pass the hits to the attacker's
 * AttackDamageAction. Shared state is the enemies list and the isActive flag; SetupEnemies clears
 * the flag first and sets it last, so it must finish before any other phase runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class EnemyManager : Singleton<EnemyManager> {
    /// <summary>
    /// Maps one action type to the routine that performs it and returns that routine without
    /// starting it; the caller runs it with StartCoroutine. preAction is passed on only to routines
    /// whose signature takes it. The other routines receive just the attacker, so this method
    /// treats their pre-action and turn-action calls the same. PreAction calls this with true and
    /// ActionTurnElapsed with the default false, so the flag is true only during the pre-action
    /// phase.
    /// </summary>
    private System.Collections.IEnumerator Attack(EnemyComponent attacker, EnemyActionTypes actionType, bool preAction = false) {
        // Stays null for any value with no case below, such as EnemyActionTypes.None. The switch
        // has no default, so an unmatched type returns null, and both callers then skip it with
        // continue instead of starting a coroutine.
        System.Collections.IEnumerator enemyAction = null;
        switch (actionType) {
            // Action1 to Action12 pass only the attacker, so the preAction flag is dropped for
            // them.
            case EnemyActionTypes.Action1:
                enemyAction = EnemyAction1(attacker);
                break;
            case EnemyActionTypes.Action2:
                enemyAction = EnemyAction2(attacker);
                break;
            case EnemyActionTypes.Action3:
                enemyAction = EnemyAction3(attacker);
                break;
            case EnemyActionTypes.Action4:
                enemyAction = EnemyAction4(attacker);
                break;
            case EnemyActionTypes.Action5:
                enemyAction = EnemyAction5(attacker);
                break;
            case EnemyActionTypes.Action6:
                enemyAction = EnemyAction6(attacker);
                break;
            case EnemyActionTypes.Action7:
                enemyAction = EnemyAction7(attacker);
                break;
            case EnemyActionTypes.Action8:
                enemyAction = EnemyAction8(attacker);
                break;
            case EnemyActionTypes.Action9:
                enemyAction = EnemyAction9(attacker);
                break;
            case EnemyActionTypes.Action10:
                enemyAction = EnemyAction10(attacker);
                break;
            case EnemyActionTypes.Action11:
                enemyAction = EnemyAction11(attacker);
                break;
            case EnemyActionTypes.Action12:
                enemyAction = EnemyAction12(attacker);
                break;
            // Action13 to Action18 are the first cases that also receive preAction. Each of these
            // routines gets true when called from PreAction and false when called from
            // ActionTurnElapsed.
            case EnemyActionTypes.Action13:
                enemyAction = EnemyAction13(attacker, preAction);
                break;
            case EnemyActionTypes.Action14:
                enemyAction = EnemyAction14(attacker, preAction);
                break;
            case EnemyActionTypes.Action15:
                enemyAction = EnemyAction15(attacker, preAction);
                break;
            case EnemyActionTypes.Action16:
                enemyAction = EnemyAction16(attacker, preAction);
                break;
            case EnemyActionTypes.Action17:
                enemyAction = EnemyAction17(attacker, preAction);
                break;
            case EnemyActionTypes.Action18:
                enemyAction = EnemyAction18(attacker, preAction);
                break;
            // Action19 to Action30 go back to passing only the attacker.
            case EnemyActionTypes.Action19:
                enemyAction = EnemyAction19(attacker);
                break;
            case EnemyActionTypes.Action20:
                enemyAction = EnemyAction20(attacker);
                break;
            case EnemyActionTypes.Action21:
                enemyAction = EnemyAction21(attacker);
                break;
            case EnemyActionTypes.Action22:
                enemyAction = EnemyAction22(attacker);
                break;
            case EnemyActionTypes.Action23:
                enemyAction = EnemyAction23(attacker);
                break;
            case EnemyActionTypes.Action24:
                enemyAction = EnemyAction24(attacker);
                break;
            case EnemyActionTypes.Action25:
                enemyAction = EnemyAction25(attacker);
                break;
            case EnemyActionTypes.Action26:
                enemyAction = EnemyAction26(attacker);
                break;
            case EnemyActionTypes.Action27:
                enemyAction = EnemyAction27(attacker);
                break;
            case EnemyActionTypes.Action28:
                enemyAction = EnemyAction28(attacker);
                break;
            case EnemyActionTypes.Action29:
                enemyAction = EnemyAction29(attacker);
                break;
            case EnemyActionTypes.Action30:
                enemyAction = EnemyAction30(attacker);
                break;
            // Action31 to Action35 take preAction, Action36 does not, and Action37 does again.
            // When adding or changing a case, match the argument list to the routine's own
            // signature, because a call with the wrong arguments will not build.
            case EnemyActionTypes.Action31:
                enemyAction = EnemyAction31(attacker, preAction);
                break;
            case EnemyActionTypes.Action32:
                enemyAction = EnemyAction32(attacker, preAction);
                break;
            case EnemyActionTypes.Action33:
                enemyAction = EnemyAction33(attacker, preAction);
                break;
            case EnemyActionTypes.Action34:
                enemyAction = EnemyAction34(attacker, preAction);
                break;
            case EnemyActionTypes.Action35:
                enemyAction = EnemyAction35(attacker, preAction);
                break;
            case EnemyActionTypes.Action36:
                enemyAction = EnemyAction36(attacker);
                break;
            case EnemyActionTypes.Action37:
                enemyAction = EnemyAction37(attacker, preAction);
                break;
            // Action38 to Action58 take only the attacker.
            case EnemyActionTypes.Action38:
                enemyAction = EnemyAction38(attacker);
                break;
            case EnemyActionTypes.Action39:
                enemyAction = EnemyAction39(attacker);
                break;
            case EnemyActionTypes.Action40:
                enemyAction = EnemyAction40(attacker);
                break;
            case EnemyActionTypes.Action41:
                enemyAction = EnemyAction41(attacker);
                break;
            case EnemyActionTypes.Action42:
                enemyAction = EnemyAction42(attacker);
                break;
            case EnemyActionTypes.Action43:
                enemyAction = EnemyAction43(attacker);
                break;
            case EnemyActionTypes.Action44:
                enemyAction = EnemyAction44(attacker);
                break;
            case EnemyActionTypes.Action45:
                enemyAction = EnemyAction45(attacker);
                break;
            case EnemyActionTypes.Action46:
                enemyAction = EnemyAction46(attacker);
                break;
            case EnemyActionTypes.Action47:
                enemyAction = EnemyAction47(attacker);
                break;
            case EnemyActionTypes.Action48:
                enemyAction = EnemyAction48(attacker);
                break;
            case EnemyActionTypes.Action49:
                enemyAction = EnemyAction49(attacker);
                break;
            case EnemyActionTypes.Action50:
                enemyAction = EnemyAction50(attacker);
                break;
            case EnemyActionTypes.Action51:
                enemyAction = EnemyAction51(attacker);
                break;
            case EnemyActionTypes.Action52:
                enemyAction = EnemyAction52(attacker);
                break;
            case EnemyActionTypes.Action53:
                enemyAction = EnemyAction53(attacker);
                break;
            case EnemyActionTypes.Action54:
                enemyAction = EnemyAction54(attacker);
                break;
            case EnemyActionTypes.Action55:
                enemyAction = EnemyAction55(attacker);
                break;
            case EnemyActionTypes.Action56:
                enemyAction = EnemyAction56(attacker);
                break;
            case EnemyActionTypes.Action57:
                enemyAction = EnemyAction57(attacker);
                break;
            case EnemyActionTypes.Action58:
                enemyAction = EnemyAction58(attacker);
                break;
            // Action59 to Action61 take preAction; Action62 to Action70 after them do not.
            case EnemyActionTypes.Action59:
                enemyAction = EnemyAction59(attacker, preAction);
                break;
            case EnemyActionTypes.Action60:
                enemyAction = EnemyAction60(attacker, preAction);
                break;
            case EnemyActionTypes.Action61:
                enemyAction = EnemyAction61(attacker, preAction);
                break;
            case EnemyActionTypes.Action62:
                enemyAction = EnemyAction62(attacker);
                break;
            case EnemyActionTypes.Action63:
                enemyAction = EnemyAction63(attacker);
                break;
            case EnemyActionTypes.Action64:
                enemyAction = EnemyAction64(attacker);
                break;
            case EnemyActionTypes.Action65:
                enemyAction = EnemyAction65(attacker);
                break;
            case EnemyActionTypes.Action66:
                enemyAction = EnemyAction66(attacker);
                break;
            case EnemyActionTypes.Action67:
                enemyAction = EnemyAction67(attacker);
                break;
            case EnemyActionTypes.Action68:
                enemyAction = EnemyAction68(attacker);
                break;
            case EnemyActionTypes.Action69:
                enemyAction = EnemyAction69(attacker);
                break;
            case EnemyActionTypes.Action70:
                enemyAction = EnemyAction70(attacker);
                break;
            // From here to Action75 the two forms alternate: Action71, Action73 and Action75
            // receive preAction, while Action72 and Action74 do not.
            case EnemyActionTypes.Action71:
                enemyAction = EnemyAction71(attacker, preAction);
                break;
            case EnemyActionTypes.Action72:
                enemyAction = EnemyAction72(attacker);
                break;
            case EnemyActionTypes.Action73:
                enemyAction = EnemyAction73(attacker, preAction);
                break;
            case EnemyActionTypes.Action74:
                enemyAction = EnemyAction74(attacker);
                break;
            case EnemyActionTypes.Action75:
                enemyAction = EnemyAction75(attacker, preAction);
                break;
            // Action76 to Action103 take only the attacker; Action104 is the next case to receive
            // preAction, and Action105 to Action122 after it do not.
            case EnemyActionTypes.Action76:
                enemyAction = EnemyAction76(attacker);
                break;
            case EnemyActionTypes.Action77:
                enemyAction = EnemyAction77(attacker);
                break;
            case EnemyActionTypes.Action78:
                enemyAction = EnemyAction78(attacker);
                break;
            case EnemyActionTypes.Action79:
                enemyAction = EnemyAction79(attacker);
                break;
            case EnemyActionTypes.Action80:
                enemyAction = EnemyAction80(attacker);
                break;
            case EnemyActionTypes.Action81:
                enemyAction = EnemyAction81(attacker);
                break;
            case EnemyActionTypes.Action82:
                enemyAction = EnemyAction82(attacker);
                break;
            case EnemyActionTypes.Action83:
                enemyAction = EnemyAction83(attacker);
                break;
            case EnemyActionTypes.Action84:
                enemyAction = EnemyAction84(attacker);
                break;
            case EnemyActionTypes.Action85:
                enemyAction = EnemyAction85(attacker);
                break;
            case EnemyActionTypes.Action86:
                enemyAction = EnemyAction86(attacker);
                break;
            case EnemyActionTypes.Action87:
                enemyAction = EnemyAction87(attacker);
                break;
            case EnemyActionTypes.Action88:
                enemyAction = EnemyAction88(attacker);
                break;
            case EnemyActionTypes.Action89:
                enemyAction = EnemyAction89(attacker);
                break;
            case EnemyActionTypes.Action90:
                enemyAction = EnemyAction90(attacker);
                break;
            case EnemyActionTypes.Action91:
                enemyAction = EnemyAction91(attacker);
                break;
            case EnemyActionTypes.Action92:
                enemyAction = EnemyAction92(attacker);
                break;
            case EnemyActionTypes.Action93:
                enemyAction = EnemyAction93(attacker);
                break;
            case EnemyActionTypes.Action94:
                enemyAction = EnemyAction94(attacker);
                break;
            case EnemyActionTypes.Action95:
                enemyAction = EnemyAction95(attacker);
                break;
            case EnemyActionTypes.Action96:
                enemyAction = EnemyAction96(attacker);
                break;
            case EnemyActionTypes.Action97:
                enemyAction = EnemyAction97(attacker);
                break;
            case EnemyActionTypes.Action98:
                enemyAction = EnemyAction98(attacker);
                break;
            case EnemyActionTypes.Action99:
                enemyAction = EnemyAction99(attacker);
                break;
            case EnemyActionTypes.Action100:
                enemyAction = EnemyAction100(attacker);
                break;
            case EnemyActionTypes.Action101:
                enemyAction = EnemyAction101(attacker);
                break;
            case EnemyActionTypes.Action102:
                enemyAction = EnemyAction102(attacker);
                break;
            case EnemyActionTypes.Action103:
                enemyAction = EnemyAction103(attacker);
                break;
            case EnemyActionTypes.Action104:
                enemyAction = EnemyAction104(attacker, preAction);
                break;
            case EnemyActionTypes.Action105:
                enemyAction = EnemyAction105(attacker);
                break;
            case EnemyActionTypes.Action106:
                enemyAction = EnemyAction106(attacker);
                break;
            case EnemyActionTypes.Action107:
                enemyAction = EnemyAction107(attacker);
                break;
            case EnemyActionTypes.Action108:
                enemyAction = EnemyAction108(attacker);
                break;
            case EnemyActionTypes.Action109:
                enemyAction = EnemyAction109(attacker);
                break;
            case EnemyActionTypes.Action110:
                enemyAction = EnemyAction110(attacker);
                break;
            case EnemyActionTypes.Action111:
                enemyAction = EnemyAction111(attacker);
                break;
            case EnemyActionTypes.Action112:
                enemyAction = EnemyAction112(attacker);
                break;
            case EnemyActionTypes.Action113:
                enemyAction = EnemyAction113(attacker);
                break;
            case EnemyActionTypes.Action114:
                enemyAction = EnemyAction114(attacker);
                break;
            case EnemyActionTypes.Action115:
                enemyAction = EnemyAction115(attacker);
                break;
            case EnemyActionTypes.Action116:
                enemyAction = EnemyAction116(attacker);
                break;
            case EnemyActionTypes.Action117:
                enemyAction = EnemyAction117(attacker);
                break;
            case EnemyActionTypes.Action118:
                enemyAction = EnemyAction118(attacker);
                break;
            case EnemyActionTypes.Action119:
                enemyAction = EnemyAction119(attacker);
                break;
            case EnemyActionTypes.Action120:
                enemyAction = EnemyAction120(attacker);
                break;
            case EnemyActionTypes.Action121:
                enemyAction = EnemyAction121(attacker);
                break;
            case EnemyActionTypes.Action122:
                enemyAction = EnemyAction122(attacker);
                break;
            // Action123 takes preAction, Action124 does not, and Action125 to Action133, a run of
            // nine, all take it.
            case EnemyActionTypes.Action123:
                enemyAction = EnemyAction123(attacker, preAction);
                break;
            case EnemyActionTypes.Action124:
                enemyAction = EnemyAction124(attacker);
                break;
            case EnemyActionTypes.Action125:
                enemyAction = EnemyAction125(attacker, preAction);
                break;
            case EnemyActionTypes.Action126:
                enemyAction = EnemyAction126(attacker, preAction);
                break;
            case EnemyActionTypes.Action127:
                enemyAction = EnemyAction127(attacker, preAction);
                break;
            case EnemyActionTypes.Action128:
                enemyAction = EnemyAction128(attacker, preAction);
                break;
            case EnemyActionTypes.Action129:
                enemyAction = EnemyAction129(attacker, preAction);
                break;
            case EnemyActionTypes.Action130:
                enemyAction = EnemyAction130(attacker, preAction);
                break;
            case EnemyActionTypes.Action131:
                enemyAction = EnemyAction131(attacker, preAction);
                break;
            case EnemyActionTypes.Action132:
                enemyAction = EnemyAction132(attacker, preAction);
                break;
            case EnemyActionTypes.Action133:
                enemyAction = EnemyAction133(attacker, preAction);
                break;
            // Action134 and Action136 take only the attacker, while Action135 and Action137 take
            // preAction. Action138 to Action150 after them take only the attacker.
            case EnemyActionTypes.Action134:
                enemyAction = EnemyAction134(attacker);
                break;
            case EnemyActionTypes.Action135:
                enemyAction = EnemyAction135(attacker, preAction);
                break;
            case EnemyActionTypes.Action136:
                enemyAction = EnemyAction136(attacker);
                break;
            case EnemyActionTypes.Action137:
                enemyAction = EnemyAction137(attacker, preAction);
                break;
            case EnemyActionTypes.Action138:
                enemyAction = EnemyAction138(attacker);
                break;
            case EnemyActionTypes.Action139:
                enemyAction = EnemyAction139(attacker);
                break;
            case EnemyActionTypes.Action140:
                enemyAction = EnemyAction140(attacker);
                break;
            case EnemyActionTypes.Action141:
                enemyAction = EnemyAction141(attacker);
                break;
            case EnemyActionTypes.Action142:
                enemyAction = EnemyAction142(attacker);
                break;
            case EnemyActionTypes.Action143:
                enemyAction = EnemyAction143(attacker);
                break;
            case EnemyActionTypes.Action144:
                enemyAction = EnemyAction144(attacker);
                break;
            case EnemyActionTypes.Action145:
                enemyAction = EnemyAction145(attacker);
                break;
            case EnemyActionTypes.Action146:
                enemyAction = EnemyAction146(attacker);
                break;
            case EnemyActionTypes.Action147:
                enemyAction = EnemyAction147(attacker);
                break;
            case EnemyActionTypes.Action148:
                enemyAction = EnemyAction148(attacker);
                break;
            case EnemyActionTypes.Action149:
                enemyAction = EnemyAction149(attacker);
                break;
            case EnemyActionTypes.Action150:
                enemyAction = EnemyAction150(attacker);
                break;
            // Action151 and Action152 take preAction, as do Action158 and Action168 further down.
            // The remaining cases up to Action178 take only the attacker.
            case EnemyActionTypes.Action151:
                enemyAction = EnemyAction151(attacker, preAction);
                break;
            case EnemyActionTypes.Action152:
                enemyAction = EnemyAction152(attacker, preAction);
                break;
            case EnemyActionTypes.Action153:
                enemyAction = EnemyAction153(attacker);
                break;
            case EnemyActionTypes.Action154:
                enemyAction = EnemyAction154(attacker);
                break;
            case EnemyActionTypes.Action155:
                enemyAction = EnemyAction155(attacker);
                break;
            case EnemyActionTypes.Action156:
                enemyAction = EnemyAction156(attacker);
                break;
            case EnemyActionTypes.Action157:
                enemyAction = EnemyAction157(attacker);
                break;
            case EnemyActionTypes.Action158:
                enemyAction = EnemyAction158(attacker, preAction);
                break;
            case EnemyActionTypes.Action159:
                enemyAction = EnemyAction159(attacker);
                break;
            case EnemyActionTypes.Action160:
                enemyAction = EnemyAction160(attacker);
                break;
            case EnemyActionTypes.Action161:
                enemyAction = EnemyAction161(attacker);
                break;
            case EnemyActionTypes.Action162:
                enemyAction = EnemyAction162(attacker);
                break;
            case EnemyActionTypes.Action163:
                enemyAction = EnemyAction163(attacker);
                break;
            case EnemyActionTypes.Action164:
                enemyAction = EnemyAction164(attacker);
                break;
            case EnemyActionTypes.Action165:
                enemyAction = EnemyAction165(attacker);
                break;
            case EnemyActionTypes.Action166:
                enemyAction = EnemyAction166(attacker);
                break;
            case EnemyActionTypes.Action167:
                enemyAction = EnemyAction167(attacker);
                break;
            case EnemyActionTypes.Action168:
                enemyAction = EnemyAction168(attacker, preAction);
                break;
            case EnemyActionTypes.Action169:
                enemyAction = EnemyAction169(attacker);
                break;
            case EnemyActionTypes.Action170:
                enemyAction = EnemyAction170(attacker);
                break;
            case EnemyActionTypes.Action171:
                enemyAction = EnemyAction171(attacker);
                break;
            case EnemyActionTypes.Action172:
                enemyAction = EnemyAction172(attacker);
                break;
            case EnemyActionTypes.Action173:
                enemyAction = EnemyAction173(attacker);
                break;
            case EnemyActionTypes.Action174:
                enemyAction = EnemyAction174(attacker);
                break;
            case EnemyActionTypes.Action175:
                enemyAction = EnemyAction175(attacker);
                break;
            case EnemyActionTypes.Action176:
                enemyAction = EnemyAction176(attacker);
                break;
            case EnemyActionTypes.Action177:
                enemyAction = EnemyAction177(attacker);
                break;
            case EnemyActionTypes.Action178:
                enemyAction = EnemyAction178(attacker);
                break;
            // Action179 to Action182 take preAction, Action183 and Action184 do not, Action185 and
            // Action186 do, and Action187 does not.
            case EnemyActionTypes.Action179:
                enemyAction = EnemyAction179(attacker, preAction);
                break;
            case EnemyActionTypes.Action180:
                enemyAction = EnemyAction180(attacker, preAction);
                break;
            case EnemyActionTypes.Action181:
                enemyAction = EnemyAction181(attacker, preAction);
                break;
            case EnemyActionTypes.Action182:
                enemyAction = EnemyAction182(attacker, preAction);
                break;
            case EnemyActionTypes.Action183:
                enemyAction = EnemyAction183(attacker);
                break;
            case EnemyActionTypes.Action184:
                enemyAction = EnemyAction184(attacker);
                break;
            case EnemyActionTypes.Action185:
                enemyAction = EnemyAction185(attacker, preAction);
                break;
            case EnemyActionTypes.Action186:
                enemyAction = EnemyAction186(attacker, preAction);
                break;
            case EnemyActionTypes.Action187:
                enemyAction = EnemyAction187(attacker);
                break;
            case EnemyActionTypes.Action188:
                enemyAction = EnemyAction188(attacker, preAction);
                break;
            // Action188 to Action194, a run of seven, receive preAction. The attacker-only
            // Action195 to Action197 follow them.
            case EnemyActionTypes.Action189:
                enemyAction = EnemyAction189(attacker, preAction);
                break;
            case EnemyActionTypes.Action190:
                enemyAction = EnemyAction190(attacker, preAction);
                break;
            case EnemyActionTypes.Action191:
                enemyAction = EnemyAction191(attacker, preAction);
                break;
            case EnemyActionTypes.Action192:
                enemyAction = EnemyAction192(attacker, preAction);
                break;
            case EnemyActionTypes.Action193:
                enemyAction = EnemyAction193(attacker, preAction);
                break;
            case EnemyActionTypes.Action194:
                enemyAction = EnemyAction194(attacker, preAction);
                break;
            case EnemyActionTypes.Action195:
                enemyAction = EnemyAction195(attacker);
                break;
            case EnemyActionTypes.Action196:
                enemyAction = EnemyAction196(attacker);
                break;
            case EnemyActionTypes.Action197:
                enemyAction = EnemyAction197(attacker);
                break;
            // Action198 to Action201 take preAction. From Action202 to Action231 the two forms are
            // mixed: Action205, Action207, Action213 to Action217, Action219, Action221, Action224
            // and Action229 receive preAction, and the rest do not.
            case EnemyActionTypes.Action198:
                enemyAction = EnemyAction198(attacker, preAction);
                break;
            case EnemyActionTypes.Action199:
                enemyAction = EnemyAction199(attacker, preAction);
                break;
            case EnemyActionTypes.Action200:
                enemyAction = EnemyAction200(attacker, preAction);
                break;
            case EnemyActionTypes.Action201:
                enemyAction = EnemyAction201(attacker, preAction);
                break;
            case EnemyActionTypes.Action202:
                enemyAction = EnemyAction202(attacker);
                break;
            case EnemyActionTypes.Action203:
                enemyAction = EnemyAction203(attacker);
                break;
            case EnemyActionTypes.Action204:
                enemyAction = EnemyAction204(attacker);
                break;
            case EnemyActionTypes.Action205:
                enemyAction = EnemyAction205(attacker, preAction);
                break;
            case EnemyActionTypes.Action206:
                enemyAction = EnemyAction206(attacker);
                break;
            case EnemyActionTypes.Action207:
                enemyAction = EnemyAction207(attacker, preAction);
                break;
            case EnemyActionTypes.Action208:
                enemyAction = EnemyAction208(attacker);
                break;
            case EnemyActionTypes.Action209:
                enemyAction = EnemyAction209(attacker);
                break;
            case EnemyActionTypes.Action210:
                enemyAction = EnemyAction210(attacker);
                break;
            case EnemyActionTypes.Action211:
                enemyAction = EnemyAction211(attacker);
                break;
            case EnemyActionTypes.Action212:
                enemyAction = EnemyAction212(attacker);
                break;
            case EnemyActionTypes.Action213:
                enemyAction = EnemyAction213(attacker, preAction);
                break;
            case EnemyActionTypes.Action214:
                enemyAction = EnemyAction214(attacker, preAction);
                break;
            case EnemyActionTypes.Action215:
                enemyAction = EnemyAction215(attacker, preAction);
                break;
            case EnemyActionTypes.Action216:
                enemyAction = EnemyAction216(attacker, preAction);
                break;
            case EnemyActionTypes.Action217:
                enemyAction = EnemyAction217(attacker, preAction);
                break;
            case EnemyActionTypes.Action218:
                enemyAction = EnemyAction218(attacker);
                break;
            case EnemyActionTypes.Action219:
                enemyAction = EnemyAction219(attacker, preAction);
                break;
            case EnemyActionTypes.Action220:
                enemyAction = EnemyAction220(attacker);
                break;
            case EnemyActionTypes.Action221:
                enemyAction = EnemyAction221(attacker, preAction);
                break;
            case EnemyActionTypes.Action222:
                enemyAction = EnemyAction222(attacker);
                break;
            case EnemyActionTypes.Action223:
                enemyAction = EnemyAction223(attacker);
                break;
            case EnemyActionTypes.Action224:
                enemyAction = EnemyAction224(attacker, preAction);
                break;
            case EnemyActionTypes.Action225:
                enemyAction = EnemyAction225(attacker);
                break;
            case EnemyActionTypes.Action226:
                enemyAction = EnemyAction226(attacker);
                break;
            case EnemyActionTypes.Action227:
                enemyAction = EnemyAction227(attacker);
                break;
            case EnemyActionTypes.Action228:
                enemyAction = EnemyAction228(attacker);
                break;
            case EnemyActionTypes.Action229:
                enemyAction = EnemyAction229(attacker, preAction);
                break;
            case EnemyActionTypes.Action230:
                enemyAction = EnemyAction230(attacker);
                break;
            // Action231 is the last case of the first run of names. The case names jump from here
            // to the 1000 range, so they are grouped by thousands and are not consecutive.
            case EnemyActionTypes.Action231:
                enemyAction = EnemyAction231(attacker);
                break;
            // Every case from Action1000 to Action1112 passes only the attacker, so through this
            // method none of these routines can tell a pre-action from a turn action.
            case EnemyActionTypes.Action1000:
                enemyAction = EnemyAction1000(attacker);
                break;
            case EnemyActionTypes.Action1001:
                enemyAction = EnemyAction1001(attacker);
                break;
            case EnemyActionTypes.Action1002:
                enemyAction = EnemyAction1002(attacker);
                break;
            case EnemyActionTypes.Action1003:
                enemyAction = EnemyAction1003(attacker);
                break;
            case EnemyActionTypes.Action1004:
                enemyAction = EnemyAction1004(attacker);
                break;
            case EnemyActionTypes.Action1005:
                enemyAction = EnemyAction1005(attacker);
                break;
            case EnemyActionTypes.Action1006:
                enemyAction = EnemyAction1006(attacker);
                break;
            case EnemyActionTypes.Action1007:
                enemyAction = EnemyAction1007(attacker);
                break;
            case EnemyActionTypes.Action1008:
                enemyAction = EnemyAction1008(attacker);
                break;
            case EnemyActionTypes.Action1009:
                enemyAction = EnemyAction1009(attacker);
                break;
            case EnemyActionTypes.Action1010:
                enemyAction = EnemyAction1010(attacker);
                break;
            case EnemyActionTypes.Action1011:
                enemyAction = EnemyAction1011(attacker);
                break;
            case EnemyActionTypes.Action1012:
                enemyAction = EnemyAction1012(attacker);
                break;
            case EnemyActionTypes.Action1013:
                enemyAction = EnemyAction1013(attacker);
                break;
            case EnemyActionTypes.Action1014:
                enemyAction = EnemyAction1014(attacker);
                break;
            case EnemyActionTypes.Action1015:
                enemyAction = EnemyAction1015(attacker);
                break;
            case EnemyActionTypes.Action1016:
                enemyAction = EnemyAction1016(attacker);
                break;
            case EnemyActionTypes.Action1017:
                enemyAction = EnemyAction1017(attacker);
                break;
            case EnemyActionTypes.Action1018:
                enemyAction = EnemyAction1018(attacker);
                break;
            case EnemyActionTypes.Action1019:
                enemyAction = EnemyAction1019(attacker);
                break;
            case EnemyActionTypes.Action1020:
                enemyAction = EnemyAction1020(attacker);
                break;
            case EnemyActionTypes.Action1021:
                enemyAction = EnemyAction1021(attacker);
                break;
            case EnemyActionTypes.Action1022:
                enemyAction = EnemyAction1022(attacker);
                break;
            case EnemyActionTypes.Action1023:
                enemyAction = EnemyAction1023(attacker);
                break;
            case EnemyActionTypes.Action1024:
                enemyAction = EnemyAction1024(attacker);
                break;
            case EnemyActionTypes.Action1025:
                enemyAction = EnemyAction1025(attacker);
                break;
            case EnemyActionTypes.Action1026:
                enemyAction = EnemyAction1026(attacker);
                break;
            case EnemyActionTypes.Action1027:
                enemyAction = EnemyAction1027(attacker);
                break;
            case EnemyActionTypes.Action1028:
                enemyAction = EnemyAction1028(attacker);
                break;
            case EnemyActionTypes.Action1029:
                enemyAction = EnemyAction1029(attacker);
                break;
            case EnemyActionTypes.Action1030:
                enemyAction = EnemyAction1030(attacker);
                break;
            case EnemyActionTypes.Action1031:
                enemyAction = EnemyAction1031(attacker);
                break;
            case EnemyActionTypes.Action1032:
                enemyAction = EnemyAction1032(attacker);
                break;
            case EnemyActionTypes.Action1033:
                enemyAction = EnemyAction1033(attacker);
                break;
            case EnemyActionTypes.Action1034:
                enemyAction = EnemyAction1034(attacker);
                break;
            case EnemyActionTypes.Action1035:
                enemyAction = EnemyAction1035(attacker);
                break;
            case EnemyActionTypes.Action1036:
                enemyAction = EnemyAction1036(attacker);
                break;
            case EnemyActionTypes.Action1037:
                enemyAction = EnemyAction1037(attacker);
                break;
            case EnemyActionTypes.Action1038:
                enemyAction = EnemyAction1038(attacker);
                break;
            case EnemyActionTypes.Action1039:
                enemyAction = EnemyAction1039(attacker);
                break;
            case EnemyActionTypes.Action1040:
                enemyAction = EnemyAction1040(attacker);
                break;
            case EnemyActionTypes.Action1041:
                enemyAction = EnemyAction1041(attacker);
                break;
            case EnemyActionTypes.Action1042:
                enemyAction = EnemyAction1042(attacker);
                break;
            case EnemyActionTypes.Action1043:
                enemyAction = EnemyAction1043(attacker);
                break;
            case EnemyActionTypes.Action1044:
                enemyAction = EnemyAction1044(attacker);
                break;
            case EnemyActionTypes.Action1045:
                enemyAction = EnemyAction1045(attacker);
                break;
            case EnemyActionTypes.Action1046:
                enemyAction = EnemyAction1046(attacker);
                break;
            case EnemyActionTypes.Action1047:
                enemyAction = EnemyAction1047(attacker);
                break;
            case EnemyActionTypes.Action1048:
                enemyAction = EnemyAction1048(attacker);
                break;
            case EnemyActionTypes.Action1049:
                enemyAction = EnemyAction1049(attacker);
                break;
            case EnemyActionTypes.Action1050:
                enemyAction = EnemyAction1050(attacker);
                break;
            case EnemyActionTypes.Action1051:
                enemyAction = EnemyAction1051(attacker);
                break;
            case EnemyActionTypes.Action1052:
                enemyAction = EnemyAction1052(attacker);
                break;
            case EnemyActionTypes.Action1053:
                enemyAction = EnemyAction1053(attacker);
                break;
            case EnemyActionTypes.Action1054:
                enemyAction = EnemyAction1054(attacker);
                break;
            case EnemyActionTypes.Action1055:
                enemyAction = EnemyAction1055(attacker);
                break;
            case EnemyActionTypes.Action1056:
                enemyAction = EnemyAction1056(attacker);
                break;
            case EnemyActionTypes.Action1057:
                enemyAction = EnemyAction1057(attacker);
                break;
            case EnemyActionTypes.Action1058:
                enemyAction = EnemyAction1058(attacker);
                break;
            case EnemyActionTypes.Action1059:
                enemyAction = EnemyAction1059(attacker);
                break;
            case EnemyActionTypes.Action1060:
                enemyAction = EnemyAction1060(attacker);
                break;
            case EnemyActionTypes.Action1061:
                enemyAction = EnemyAction1061(attacker);
                break;
            case EnemyActionTypes.Action1062:
                enemyAction = EnemyAction1062(attacker);
                break;
            case EnemyActionTypes.Action1063:
                enemyAction = EnemyAction1063(attacker);
                break;
            case EnemyActionTypes.Action1064:
                enemyAction = EnemyAction1064(attacker);
                break;
            case EnemyActionTypes.Action1065:
                enemyAction = EnemyAction1065(attacker);
                break;
            case EnemyActionTypes.Action1066:
                enemyAction = EnemyAction1066(attacker);
                break;
            case EnemyActionTypes.Action1067:
                enemyAction = EnemyAction1067(attacker);
                break;
            case EnemyActionTypes.Action1068:
                enemyAction = EnemyAction1068(attacker);
                break;
            case EnemyActionTypes.Action1069:
                enemyAction = EnemyAction1069(attacker);
                break;
            case EnemyActionTypes.Action1070:
                enemyAction = EnemyAction1070(attacker);
                break;
            case EnemyActionTypes.Action1071:
                enemyAction = EnemyAction1071(attacker);
                break;
            case EnemyActionTypes.Action1072:
                enemyAction = EnemyAction1072(attacker);
                break;
            case EnemyActionTypes.Action1073:
                enemyAction = EnemyAction1073(attacker);
                break;
            case EnemyActionTypes.Action1074:
                enemyAction = EnemyAction1074(attacker);
                break;
            case EnemyActionTypes.Action1075:
                enemyAction = EnemyAction1075(attacker);
                break;
            case EnemyActionTypes.Action1076:
                enemyAction = EnemyAction1076(attacker);
                break;
            case EnemyActionTypes.Action1077:
                enemyAction = EnemyAction1077(attacker);
                break;
            case EnemyActionTypes.Action1078:
                enemyAction = EnemyAction1078(attacker);
                break;
            case EnemyActionTypes.Action1079:
                enemyAction = EnemyAction1079(attacker);
                break;
            case EnemyActionTypes.Action1080:
                enemyAction = EnemyAction1080(attacker);
                break;
            case EnemyActionTypes.Action1081:
                enemyAction = EnemyAction1081(attacker);
                break;
            case EnemyActionTypes.Action1082:
                enemyAction = EnemyAction1082(attacker);
                break;
            case EnemyActionTypes.Action1083:
                enemyAction = EnemyAction1083(attacker);
                break;
            case EnemyActionTypes.Action1084:
                enemyAction = EnemyAction1084(attacker);
                break;
            case EnemyActionTypes.Action1085:
                enemyAction = EnemyAction1085(attacker);
                break;
            case EnemyActionTypes.Action1086:
                enemyAction = EnemyAction1086(attacker);
                break;
            case EnemyActionTypes.Action1087:
                enemyAction = EnemyAction1087(attacker);
                break;
            case EnemyActionTypes.Action1088:
                enemyAction = EnemyAction1088(attacker);
                break;
            case EnemyActionTypes.Action1089:
                enemyAction = EnemyAction1089(attacker);
                break;
            case EnemyActionTypes.Action1090:
                enemyAction = EnemyAction1090(attacker);
                break;
            case EnemyActionTypes.Action1091:
                enemyAction = EnemyAction1091(attacker);
                break;
            case EnemyActionTypes.Action1092:
                enemyAction = EnemyAction1092(attacker);
                break;
            case EnemyActionTypes.Action1093:
                enemyAction = EnemyAction1093(attacker);
                break;
            case EnemyActionTypes.Action1094:
                enemyAction = EnemyAction1094(attacker);
                break;
            case EnemyActionTypes.Action1095:
                enemyAction = EnemyAction1095(attacker);
                break;
            case EnemyActionTypes.Action1096:
                enemyAction = EnemyAction1096(attacker);
                break;
            case EnemyActionTypes.Action1097:
                enemyAction = EnemyAction1097(attacker);
                break;
            case EnemyActionTypes.Action1098:
                enemyAction = EnemyAction1098(attacker);
                break;
            case EnemyActionTypes.Action1099:
                enemyAction = EnemyAction1099(attacker);
                break;
            case EnemyActionTypes.Action1100:
                enemyAction = EnemyAction1100(attacker);
                break;
            case EnemyActionTypes.Action1101:
                enemyAction = EnemyAction1101(attacker);
                break;
            case EnemyActionTypes.Action1102:
                enemyAction = EnemyAction1102(attacker);
                break;
            case EnemyActionTypes.Action1103:
                enemyAction = EnemyAction1103(attacker);
                break;
            case EnemyActionTypes.Action1104:
                enemyAction = EnemyAction1104(attacker);
                break;
            case EnemyActionTypes.Action1105:
                enemyAction = EnemyAction1105(attacker);
                break;
            case EnemyActionTypes.Action1106:
                enemyAction = EnemyAction1106(attacker);
                break;
            case EnemyActionTypes.Action1107:
                enemyAction = EnemyAction1107(attacker);
                break;
            case EnemyActionTypes.Action1108:
                enemyAction = EnemyAction1108(attacker);
                break;
            case EnemyActionTypes.Action1109:
                enemyAction = EnemyAction1109(attacker);
                break;
            case EnemyActionTypes.Action1110:
                enemyAction = EnemyAction1110(attacker);
                break;
            case EnemyActionTypes.Action1111:
                enemyAction = EnemyAction1111(attacker);
                break;
            case EnemyActionTypes.Action1112:
                enemyAction = EnemyAction1112(attacker);
                break;
            // Action2000 to Action2043 all receive preAction; Action2044 to Action2083 below take
            // only the attacker.
            case EnemyActionTypes.Action2000:
                enemyAction = EnemyAction2000(attacker, preAction);
                break;
            case EnemyActionTypes.Action2001:
                enemyAction = EnemyAction2001(attacker, preAction);
                break;
            case EnemyActionTypes.Action2002:
                enemyAction = EnemyAction2002(attacker, preAction);
                break;
            case EnemyActionTypes.Action2003:
                enemyAction = EnemyAction2003(attacker, preAction);
                break;
            case EnemyActionTypes.Action2004:
                enemyAction = EnemyAction2004(attacker, preAction);
                break;
            case EnemyActionTypes.Action2005:
                enemyAction = EnemyAction2005(attacker, preAction);
                break;
            case EnemyActionTypes.Action2006:
                enemyAction = EnemyAction2006(attacker, preAction);
                break;
            case EnemyActionTypes.Action2007:
                enemyAction = EnemyAction2007(attacker, preAction);
                break;
            case EnemyActionTypes.Action2008:
                enemyAction = EnemyAction2008(attacker, preAction);
                break;
            case EnemyActionTypes.Action2009:
                enemyAction = EnemyAction2009(attacker, preAction);
                break;
            case EnemyActionTypes.Action2010:
                enemyAction = EnemyAction2010(attacker, preAction);
                break;
            case EnemyActionTypes.Action2011:
                enemyAction = EnemyAction2011(attacker, preAction);
                break;
            case EnemyActionTypes.Action2012:
                enemyAction = EnemyAction2012(attacker, preAction);
                break;
            case EnemyActionTypes.Action2013:
                enemyAction = EnemyAction2013(attacker, preAction);
                break;
            case EnemyActionTypes.Action2014:
                enemyAction = EnemyAction2014(attacker, preAction);
                break;
            case EnemyActionTypes.Action2015:
                enemyAction = EnemyAction2015(attacker, preAction);
                break;
            case EnemyActionTypes.Action2016:
                enemyAction = EnemyAction2016(attacker, preAction);
                break;
            case EnemyActionTypes.Action2017:
                enemyAction = EnemyAction2017(attacker, preAction);
                break;
            case EnemyActionTypes.Action2018:
                enemyAction = EnemyAction2018(attacker, preAction);
                break;
            case EnemyActionTypes.Action2019:
                enemyAction = EnemyAction2019(attacker, preAction);
                break;
            case EnemyActionTypes.Action2020:
                enemyAction = EnemyAction2020(attacker, preAction);
                break;
            case EnemyActionTypes.Action2021:
                enemyAction = EnemyAction2021(attacker, preAction);
                break;
            case EnemyActionTypes.Action2022:
                enemyAction = EnemyAction2022(attacker, preAction);
                break;
            case EnemyActionTypes.Action2023:
                enemyAction = EnemyAction2023(attacker, preAction);
                break;
            case EnemyActionTypes.Action2024:
                enemyAction = EnemyAction2024(attacker, preAction);
                break;
            case EnemyActionTypes.Action2025:
                enemyAction = EnemyAction2025(attacker, preAction);
                break;
            case EnemyActionTypes.Action2026:
                enemyAction = EnemyAction2026(attacker, preAction);
                break;
            case EnemyActionTypes.Action2027:
                enemyAction = EnemyAction2027(attacker, preAction);
                break;
            case EnemyActionTypes.Action2028:
                enemyAction = EnemyAction2028(attacker, preAction);
                break;
            case EnemyActionTypes.Action2029:
                enemyAction = EnemyAction2029(attacker, preAction);
                break;
            case EnemyActionTypes.Action2030:
                enemyAction = EnemyAction2030(attacker, preAction);
                break;
            case EnemyActionTypes.Action2031:
                enemyAction = EnemyAction2031(attacker, preAction);
                break;
            case EnemyActionTypes.Action2032:
                enemyAction = EnemyAction2032(attacker, preAction);
                break;
            case EnemyActionTypes.Action2033:
                enemyAction = EnemyAction2033(attacker, preAction);
                break;
            case EnemyActionTypes.Action2034:
                enemyAction = EnemyAction2034(attacker, preAction);
                break;
            case EnemyActionTypes.Action2035:
                enemyAction = EnemyAction2035(attacker, preAction);
                break;
            case EnemyActionTypes.Action2036:
                enemyAction = EnemyAction2036(attacker, preAction);
                break;
            case EnemyActionTypes.Action2037:
                enemyAction = EnemyAction2037(attacker, preAction);
                break;
            case EnemyActionTypes.Action2038:
                enemyAction = EnemyAction2038(attacker, preAction);
                break;
            case EnemyActionTypes.Action2039:
                enemyAction = EnemyAction2039(attacker, preAction);
                break;
            case EnemyActionTypes.Action2040:
                enemyAction = EnemyAction2040(attacker, preAction);
                break;
            case EnemyActionTypes.Action2041:
                enemyAction = EnemyAction2041(attacker, preAction);
                break;
            case EnemyActionTypes.Action2042:
                enemyAction = EnemyAction2042(attacker, preAction);
                break;
            case EnemyActionTypes.Action2043:
                enemyAction = EnemyAction2043(attacker, preAction);
                break;
            // First case of the attacker-only tail of the 2000 range, which runs to Action2083.
            case EnemyActionTypes.Action2044:
                enemyAction = EnemyAction2044(attacker);
                break;
            case EnemyActionTypes.Action2045:
                enemyAction = EnemyAction2045(attacker);
                break;
            case EnemyActionTypes.Action2046:
                enemyAction = EnemyAction2046(attacker);
                break;
            case EnemyActionTypes.Action2047:
                enemyAction = EnemyAction2047(attacker);
                break;
            case EnemyActionTypes.Action2048:
                enemyAction = EnemyAction2048(attacker);
                break;
            case EnemyActionTypes.Action2049:
                enemyAction = EnemyAction2049(attacker);
                break;
            case EnemyActionTypes.Action2050:
                enemyAction = EnemyAction2050(attacker);
                break;
            case EnemyActionTypes.Action2051:
                enemyAction = EnemyAction2051(attacker);
                break;
            case EnemyActionTypes.Action2052:
                enemyAction = EnemyAction2052(attacker);
                break;
            case EnemyActionTypes.Action2053:
                enemyAction = EnemyAction2053(attacker);
                break;
            case EnemyActionTypes.Action2054:
                enemyAction = EnemyAction2054(attacker);
                break;
            case EnemyActionTypes.Action2055:
                enemyAction = EnemyAction2055(attacker);
                break;
            case EnemyActionTypes.Action2056:
                enemyAction = EnemyAction2056(attacker);
                break;
            case EnemyActionTypes.Action2057:
                enemyAction = EnemyAction2057(attacker);
                break;
            case EnemyActionTypes.Action2058:
                enemyAction = EnemyAction2058(attacker);
                break;
            case EnemyActionTypes.Action2059:
                enemyAction = EnemyAction2059(attacker);
                break;
            case EnemyActionTypes.Action2060:
                enemyAction = EnemyAction2060(attacker);
                break;
            case EnemyActionTypes.Action2061:
                enemyAction = EnemyAction2061(attacker);
                break;
            case EnemyActionTypes.Action2062:
                enemyAction = EnemyAction2062(attacker);
                break;
            case EnemyActionTypes.Action2063:
                enemyAction = EnemyAction2063(attacker);
                break;
            case EnemyActionTypes.Action2064:
                enemyAction = EnemyAction2064(attacker);
                break;
            case EnemyActionTypes.Action2065:
                enemyAction = EnemyAction2065(attacker);
                break;
            case EnemyActionTypes.Action2066:
                enemyAction = EnemyAction2066(attacker);
                break;
            case EnemyActionTypes.Action2067:
                enemyAction = EnemyAction2067(attacker);
                break;
            case EnemyActionTypes.Action2068:
                enemyAction = EnemyAction2068(attacker);
                break;
            case EnemyActionTypes.Action2069:
                enemyAction = EnemyAction2069(attacker);
                break;
            case EnemyActionTypes.Action2070:
                enemyAction = EnemyAction2070(attacker);
                break;
            case EnemyActionTypes.Action2071:
                enemyAction = EnemyAction2071(attacker);
                break;
            case EnemyActionTypes.Action2072:
                enemyAction = EnemyAction2072(attacker);
                break;
            case EnemyActionTypes.Action2073:
                enemyAction = EnemyAction2073(attacker);
                break;
            case EnemyActionTypes.Action2074:
                enemyAction = EnemyAction2074(attacker);
                break;
            case EnemyActionTypes.Action2075:
                enemyAction = EnemyAction2075(attacker);
                break;
            case EnemyActionTypes.Action2076:
                enemyAction = EnemyAction2076(attacker);
                break;
            case EnemyActionTypes.Action2077:
                enemyAction = EnemyAction2077(attacker);
                break;
            case EnemyActionTypes.Action2078:
                enemyAction = EnemyAction2078(attacker);
                break;
            case EnemyActionTypes.Action2079:
                enemyAction = EnemyAction2079(attacker);
                break;
            case EnemyActionTypes.Action2080:
                enemyAction = EnemyAction2080(attacker);
                break;
            case EnemyActionTypes.Action2081:
                enemyAction = EnemyAction2081(attacker);
                break;
            case EnemyActionTypes.Action2082:
                enemyAction = EnemyAction2082(attacker);
                break;
            case EnemyActionTypes.Action2083:
                enemyAction = EnemyAction2083(attacker);
                break;
            // Action3000 to Action3044 all receive preAction; the 3000 range then switches between
            // the two forms in blocks.
            case EnemyActionTypes.Action3000:
                enemyAction = EnemyAction3000(attacker, preAction);
                break;
            case EnemyActionTypes.Action3001:
                enemyAction = EnemyAction3001(attacker, preAction);
                break;
            case EnemyActionTypes.Action3002:
                enemyAction = EnemyAction3002(attacker, preAction);
                break;
            case EnemyActionTypes.Action3003:
                enemyAction = EnemyAction3003(attacker, preAction);
                break;
            case EnemyActionTypes.Action3004:
                enemyAction = EnemyAction3004(attacker, preAction);
                break;
            case EnemyActionTypes.Action3005:
                enemyAction = EnemyAction3005(attacker, preAction);
                break;
            case EnemyActionTypes.Action3006:
                enemyAction = EnemyAction3006(attacker, preAction);
                break;
            case EnemyActionTypes.Action3007:
                enemyAction = EnemyAction3007(attacker, preAction);
                break;
            case EnemyActionTypes.Action3008:
                enemyAction = EnemyAction3008(attacker, preAction);
                break;
            case EnemyActionTypes.Action3009:
                enemyAction = EnemyAction3009(attacker, preAction);
                break;
            case EnemyActionTypes.Action3010:
                enemyAction = EnemyAction3010(attacker, preAction);
                break;
            case EnemyActionTypes.Action3011:
                enemyAction = EnemyAction3011(attacker, preAction);
                break;
            case EnemyActionTypes.Action3012:
                enemyAction = EnemyAction3012(attacker, preAction);
                break;
            case EnemyActionTypes.Action3013:
                enemyAction = EnemyAction3013(attacker, preAction);
                break;
            case EnemyActionTypes.Action3014:
                enemyAction = EnemyAction3014(attacker, preAction);
                break;
            case EnemyActionTypes.Action3015:
                enemyAction = EnemyAction3015(attacker, preAction);
                break;
            case EnemyActionTypes.Action3016:
                enemyAction = EnemyAction3016(attacker, preAction);
                break;
            case EnemyActionTypes.Action3017:
                enemyAction = EnemyAction3017(attacker, preAction);
                break;
            case EnemyActionTypes.Action3018:
                enemyAction = EnemyAction3018(attacker, preAction);
                break;
            case EnemyActionTypes.Action3019:
                enemyAction = EnemyAction3019(attacker, preAction);
                break;
            case EnemyActionTypes.Action3020:
                enemyAction = EnemyAction3020(attacker, preAction);
                break;
            case EnemyActionTypes.Action3021:
                enemyAction = EnemyAction3021(attacker, preAction);
                break;
            case EnemyActionTypes.Action3022:
                enemyAction = EnemyAction3022(attacker, preAction);
                break;
            case EnemyActionTypes.Action3023:
                enemyAction = EnemyAction3023(attacker, preAction);
                break;
            case EnemyActionTypes.Action3024:
                enemyAction = EnemyAction3024(attacker, preAction);
                break;
            case EnemyActionTypes.Action3025:
                enemyAction = EnemyAction3025(attacker, preAction);
                break;
            case EnemyActionTypes.Action3026:
                enemyAction = EnemyAction3026(attacker, preAction);
                break;
            case EnemyActionTypes.Action3027:
                enemyAction = EnemyAction3027(attacker, preAction);
                break;
            case EnemyActionTypes.Action3028:
                enemyAction = EnemyAction3028(attacker, preAction);
                break;
            case EnemyActionTypes.Action3029:
                enemyAction = EnemyAction3029(attacker, preAction);
                break;
            case EnemyActionTypes.Action3030:
                enemyAction = EnemyAction3030(attacker, preAction);
                break;
            case EnemyActionTypes.Action3031:
                enemyAction = EnemyAction3031(attacker, preAction);
                break;
            case EnemyActionTypes.Action3032:
                enemyAction = EnemyAction3032(attacker, preAction);
                break;
            case EnemyActionTypes.Action3033:
                enemyAction = EnemyAction3033(attacker, preAction);
                break;
            case EnemyActionTypes.Action3034:
                enemyAction = EnemyAction3034(attacker, preAction);
                break;
            case EnemyActionTypes.Action3035:
                enemyAction = EnemyAction3035(attacker, preAction);
                break;
            case EnemyActionTypes.Action3036:
                enemyAction = EnemyAction3036(attacker, preAction);
                break;
            case EnemyActionTypes.Action3037:
                enemyAction = EnemyAction3037(attacker, preAction);
                break;
            case EnemyActionTypes.Action3038:
                enemyAction = EnemyAction3038(attacker, preAction);
                break;
            case EnemyActionTypes.Action3039:
                enemyAction = EnemyAction3039(attacker, preAction);
                break;
            case EnemyActionTypes.Action3040:
                enemyAction = EnemyAction3040(attacker, preAction);
                break;
            case EnemyActionTypes.Action3041:
                enemyAction = EnemyAction3041(attacker, preAction);
                break;
            case EnemyActionTypes.Action3042:
                enemyAction = EnemyAction3042(attacker, preAction);
                break;
            case EnemyActionTypes.Action3043:
                enemyAction = EnemyAction3043(attacker, preAction);
                break;
            case EnemyActionTypes.Action3044:
                enemyAction = EnemyAction3044(attacker, preAction);
                break;
            // Action3045 to Action3054 take only the attacker.
            case EnemyActionTypes.Action3045:
                enemyAction = EnemyAction3045(attacker);
                break;
            case EnemyActionTypes.Action3046:
                enemyAction = EnemyAction3046(attacker);
                break;
            case EnemyActionTypes.Action3047:
                enemyAction = EnemyAction3047(attacker);
                break;
            case EnemyActionTypes.Action3048:
                enemyAction = EnemyAction3048(attacker);
                break;
            case EnemyActionTypes.Action3049:
                enemyAction = EnemyAction3049(attacker);
                break;
            case EnemyActionTypes.Action3050:
                enemyAction = EnemyAction3050(attacker);
                break;
            case EnemyActionTypes.Action3051:
                enemyAction = EnemyAction3051(attacker);
                break;
            case EnemyActionTypes.Action3052:
                enemyAction = EnemyAction3052(attacker);
                break;
            case EnemyActionTypes.Action3053:
                enemyAction = EnemyAction3053(attacker);
                break;
            case EnemyActionTypes.Action3054:
                enemyAction = EnemyAction3054(attacker);
                break;
            // Action3055 to Action3064 take preAction again.
            case EnemyActionTypes.Action3055:
                enemyAction = EnemyAction3055(attacker, preAction);
                break;
            case EnemyActionTypes.Action3056:
                enemyAction = EnemyAction3056(attacker, preAction);
                break;
            case EnemyActionTypes.Action3057:
                enemyAction = EnemyAction3057(attacker, preAction);
                break;
            case EnemyActionTypes.Action3058:
                enemyAction = EnemyAction3058(attacker, preAction);
                break;
            case EnemyActionTypes.Action3059:
                enemyAction = EnemyAction3059(attacker, preAction);
                break;
            case EnemyActionTypes.Action3060:
                enemyAction = EnemyAction3060(attacker, preAction);
                break;
            case EnemyActionTypes.Action3061:
                enemyAction = EnemyAction3061(attacker, preAction);
                break;
            case EnemyActionTypes.Action3062:
                enemyAction = EnemyAction3062(attacker, preAction);
                break;
            case EnemyActionTypes.Action3063:
                enemyAction = EnemyAction3063(attacker, preAction);
                break;
            case EnemyActionTypes.Action3064:
                enemyAction = EnemyAction3064(attacker, preAction);
                break;
            // Action3065 to Action3068 close the 3000 range and take only the attacker.
            case EnemyActionTypes.Action3065:
                enemyAction = EnemyAction3065(attacker);
                break;
            case EnemyActionTypes.Action3066:
                enemyAction = EnemyAction3066(attacker);
                break;
            case EnemyActionTypes.Action3067:
                enemyAction = EnemyAction3067(attacker);
                break;
            case EnemyActionTypes.Action3068:
                enemyAction = EnemyAction3068(attacker);
                break;
            // Action4000 to Action4063, and the three 5000-range cases after them, all take only
            // the attacker.
            case EnemyActionTypes.Action4000:
                enemyAction = EnemyAction4000(attacker);
                break;
            case EnemyActionTypes.Action4001:
                enemyAction = EnemyAction4001(attacker);
                break;
            case EnemyActionTypes.Action4002:
                enemyAction = EnemyAction4002(attacker);
                break;
            case EnemyActionTypes.Action4003:
                enemyAction = EnemyAction4003(attacker);
                break;
            case EnemyActionTypes.Action4004:
                enemyAction = EnemyAction4004(attacker);
                break;
            case EnemyActionTypes.Action4005:
                enemyAction = EnemyAction4005(attacker);
                break;
            case EnemyActionTypes.Action4006:
                enemyAction = EnemyAction4006(attacker);
                break;
            case EnemyActionTypes.Action4007:
                enemyAction = EnemyAction4007(attacker);
                break;
            case EnemyActionTypes.Action4008:
                enemyAction = EnemyAction4008(attacker);
                break;
            case EnemyActionTypes.Action4009:
                enemyAction = EnemyAction4009(attacker);
                break;
            case EnemyActionTypes.Action4010:
                enemyAction = EnemyAction4010(attacker);
                break;
            case EnemyActionTypes.Action4011:
                enemyAction = EnemyAction4011(attacker);
                break;
            case EnemyActionTypes.Action4012:
                enemyAction = EnemyAction4012(attacker);
                break;
            case EnemyActionTypes.Action4013:
                enemyAction = EnemyAction4013(attacker);
                break;
            case EnemyActionTypes.Action4014:
                enemyAction = EnemyAction4014(attacker);
                break;
            case EnemyActionTypes.Action4015:
                enemyAction = EnemyAction4015(attacker);
                break;
            case EnemyActionTypes.Action4016:
                enemyAction = EnemyAction4016(attacker);
                break;
            case EnemyActionTypes.Action4017:
                enemyAction = EnemyAction4017(attacker);
                break;
            case EnemyActionTypes.Action4018:
                enemyAction = EnemyAction4018(attacker);
                break;
            case EnemyActionTypes.Action4019:
                enemyAction = EnemyAction4019(attacker);
                break;
            case EnemyActionTypes.Action4020:
                enemyAction = EnemyAction4020(attacker);
                break;
            case EnemyActionTypes.Action4021:
                enemyAction = EnemyAction4021(attacker);
                break;
            case EnemyActionTypes.Action4022:
                enemyAction = EnemyAction4022(attacker);
                break;
            case EnemyActionTypes.Action4023:
                enemyAction = EnemyAction4023(attacker);
                break;
            case EnemyActionTypes.Action4024:
                enemyAction = EnemyAction4024(attacker);
                break;
            case EnemyActionTypes.Action4025:
                enemyAction = EnemyAction4025(attacker);
                break;
            case EnemyActionTypes.Action4026:
                enemyAction = EnemyAction4026(attacker);
                break;
            case EnemyActionTypes.Action4027:
                enemyAction = EnemyAction4027(attacker);
                break;
            case EnemyActionTypes.Action4028:
                enemyAction = EnemyAction4028(attacker);
                break;
            case EnemyActionTypes.Action4029:
                enemyAction = EnemyAction4029(attacker);
                break;
            case EnemyActionTypes.Action4030:
                enemyAction = EnemyAction4030(attacker);
                break;
            case EnemyActionTypes.Action4031:
                enemyAction = EnemyAction4031(attacker);
                break;
            case EnemyActionTypes.Action4032:
                enemyAction = EnemyAction4032(attacker);
                break;
            case EnemyActionTypes.Action4033:
                enemyAction = EnemyAction4033(attacker);
                break;
            case EnemyActionTypes.Action4034:
                enemyAction = EnemyAction4034(attacker);
                break;
            case EnemyActionTypes.Action4035:
                enemyAction = EnemyAction4035(attacker);
                break;
            case EnemyActionTypes.Action4036:
                enemyAction = EnemyAction4036(attacker);
                break;
            case EnemyActionTypes.Action4037:
                enemyAction = EnemyAction4037(attacker);
                break;
            case EnemyActionTypes.Action4038:
                enemyAction = EnemyAction4038(attacker);
                break;
            case EnemyActionTypes.Action4039:
                enemyAction = EnemyAction4039(attacker);
                break;
            case EnemyActionTypes.Action4040:
                enemyAction = EnemyAction4040(attacker);
                break;
            case EnemyActionTypes.Action4041:
                enemyAction = EnemyAction4041(attacker);
                break;
            case EnemyActionTypes.Action4042:
                enemyAction = EnemyAction4042(attacker);
                break;
            case EnemyActionTypes.Action4043:
                enemyAction = EnemyAction4043(attacker);
                break;
            case EnemyActionTypes.Action4044:
                enemyAction = EnemyAction4044(attacker);
                break;
            case EnemyActionTypes.Action4045:
                enemyAction = EnemyAction4045(attacker);
                break;
            case EnemyActionTypes.Action4046:
                enemyAction = EnemyAction4046(attacker);
                break;
            case EnemyActionTypes.Action4047:
                enemyAction = EnemyAction4047(attacker);
                break;
            case EnemyActionTypes.Action4048:
                enemyAction = EnemyAction4048(attacker);
                break;
            case EnemyActionTypes.Action4049:
                enemyAction = EnemyAction4049(attacker);
                break;
            case EnemyActionTypes.Action4050:
                enemyAction = EnemyAction4050(attacker);
                break;
            case EnemyActionTypes.Action4051:
                enemyAction = EnemyAction4051(attacker);
                break;
            case EnemyActionTypes.Action4052:
                enemyAction = EnemyAction4052(attacker);
                break;
            case EnemyActionTypes.Action4053:
                enemyAction = EnemyAction4053(attacker);
                break;
            case EnemyActionTypes.Action4054:
                enemyAction = EnemyAction4054(attacker);
                break;
            case EnemyActionTypes.Action4055:
                enemyAction = EnemyAction4055(attacker);
                break;
            case EnemyActionTypes.Action4056:
                enemyAction = EnemyAction4056(attacker);
                break;
            case EnemyActionTypes.Action4057:
                enemyAction = EnemyAction4057(attacker);
                break;
            case EnemyActionTypes.Action4058:
                enemyAction = EnemyAction4058(attacker);
                break;
            case EnemyActionTypes.Action4059:
                enemyAction = EnemyAction4059(attacker);
                break;
            case EnemyActionTypes.Action4060:
                enemyAction = EnemyAction4060(attacker);
                break;
            case EnemyActionTypes.Action4061:
                enemyAction = EnemyAction4061(attacker);
                break;
            case EnemyActionTypes.Action4062:
                enemyAction = EnemyAction4062(attacker);
                break;
            case EnemyActionTypes.Action4063:
                enemyAction = EnemyAction4063(attacker);
                break;
            // Action5000 to Action5002 are the last cases; any other value leaves enemyAction at
            // null.
            case EnemyActionTypes.Action5000:
                enemyAction = EnemyAction5000(attacker);
                break;
            case EnemyActionTypes.Action5001:
                enemyAction = EnemyAction5001(attacker);
                break;
            case EnemyActionTypes.Action5002:
                enemyAction = EnemyAction5002(attacker);
                break;
        }

        // Returns the routine for the caller to start, or null when the type matched no case.
        return enemyAction;
    }

    // =====================================================================================
    // 本体部（以下は追加分）: the core part called from outside (BattleManager, TutorialManager,
    // BattleController, PlayerManager, SlammerComponent) and the helpers the action routines
    // call. Everything above this line is the first commit's switch, kept as it was.
    // =====================================================================================

    #region フィールド

    /// <summary>
    /// 敵のプレハブ（コピーのEnemyComponentを使う）
    /// </summary>
    [SerializeField]
    private EnemyComponent enemyPrefab = null;

    /// <summary>
    /// 敵の親
    /// </summary>
    [SerializeField]
    private RectTransform enemyRoot = null;

    /// <summary>
    /// 敵全体の中心（アクション説明の表示位置、全体エフェクトの位置）
    /// </summary>
    [SerializeField]
    private Transform enemyCenterTarget = null;

    /// <summary>
    /// アクションメッセージ
    /// </summary>
    [SerializeField]
    private Text enemyActionMessageText = null;

    /// <summary>
    /// HPゲージの背景画像
    /// </summary>
    [SerializeField]
    private Sprite enemyGaugeSprite = null;

    /// <summary>
    /// アクション説明の表示時間
    /// </summary>
    [SerializeField]
    private float enemyInfoViewTime = 1.5f;

    /// <summary>
    /// 属性色（玄武・白虎・青龍・朱雀）
    /// </summary>
    private static readonly Color[] attributeColors = {
        new Color(0.35f, 0.35f, 0.35f), new Color(0.9f, 0.9f, 0.9f), new Color(0.2f, 0.45f, 1f), new Color(1f, 0.25f, 0.2f)
    };

    // 現在のウェーブの敵（並びはEnemyListの順、EnemyNoはその添字）
    private List<EnemyComponent> enemies = new List<EnemyComponent>();

    // 敵の生成が完了したか
    private bool isActive = false;

    #endregion

    #region 状態

    /// <summary>
    /// The wave's enemies were all set up (false before SetupEnemies, or when any enemy failed to
    /// initialise, which the battle treats as an error).
    /// </summary>
    public bool IsActive
    {
        // Read by the battle flow after SetupEnemies. It is false for as long as setup is running,
        // and stays false after a setup with missing or empty data or with any enemy that failed
        // to initialise.
        get { return isActive; }
    }

    /// <summary>
    /// Every enemy of the wave has finished dying (DeadEnemy) or was deleted. An enemy at 0 HP
    /// that has not gone through DeadEnemy yet still counts as alive here.
    /// </summary>
    public bool IsDead
    {
        // TrueForAll is true for an empty list, so before the first wave, or after a setup with no
        // enemies, this already reports every enemy dead. Null entries count as dead, and so does
        // a destroyed enemy, because == null on a UnityEngine.Object is true after Destroy.
        get { return enemies.TrueForAll(x => x == null || x.IsDead); }
    }

    /// <summary>
    /// 敵全体の中心位置
    /// </summary>
    public Vector3 CenterPosition
    {
        // Reads the target's world position on each access, so it follows the target if the layout
        // moves it. The after-messages of the attack helpers are shown at the same point.
        get { return enemyCenterTarget.position; }
    }

    #endregion

    #region 初期化・登場

    /// <summary>
    /// Unity calls this once when the object loads. Hiding the message label here stops text left
    /// active in the scene from showing before any enemy acts.
    /// </summary>
    void Awake()
    {
        HideEnemyActionMessage();
    }

    /// <summary>
    /// ウェーブの敵を生成する。前のウェーブの敵は破棄する。
    /// </summary>
    public IEnumerator SetupEnemies(BattleData battleData)
    {
        // Cleared first, so that anything polling IsActive while this coroutine waits on image
        // loads sees the wave as not ready.
        isActive = false;
        // Hides any message left from the previous wave's last action before the old enemies are
        // removed.
        HideEnemyActionMessage();

        // Tears down the old enemies in three steps, in this order. First the handler is
        // unsubscribed, so this manager no longer hears from the old enemy. Then Clean runs, and
        // finally the GameObject is destroyed. Null or already destroyed entries are skipped.
        foreach (EnemyComponent old in enemies)
        {
            if (old == null) continue;
            old.asphyxiaHandler -= EnemyAsphyxiaHandler;
            old.Clean();
            Destroy(old.gameObject);
        }
        // The list is emptied even when the new data turns out to be missing, so a failed setup
        // leaves no old enemies behind.
        enemies.Clear();

        // Missing or empty data ends setup here, with an empty list and isActive still false.
        // IsDead is then true, because TrueForAll holds for an empty list.
        if (battleData == null || battleData.EnemyList == null || battleData.EnemyList.Count == 0) yield break;

        // Enemies are built one at a time in EnemyList order, and each one waits for its image to
        // load before the next starts, so setup time grows with the number of enemies. The index i
        // becomes the enemy number passed to Init.
        for (int i = 0; i < battleData.EnemyList.Count; i++)
        {
            EnemyData enemyData = battleData.EnemyList[i];
            // A null EnemyData entry still gets an EnemyComponent, with null data and a null unit,
            // so list indices stay aligned with EnemyList. A unit ID with no matching data also
            // gives a null unit.
            UnitCharacterData unit = (enemyData == null) ? null : Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(enemyData.UnitID);

            // キャラクター画像（取れなければ画像なし）
            Sprite characterSprite = null;
            // No image is requested for a null entry, so its sprite stays null.
            if (enemyData != null)
            {
                // The request is an enumerator run as a nested coroutine. Once it finishes, its
                // Current holds the last value it yielded, and that value is read as the load
                // response.
                IEnumerator imageRequest = Singleton<NLResourceManager>.Instance.GetSlammerImage(enemyData.UnitID);
                yield return StartCoroutine(imageRequest);
                ResourceLoadResponse response = imageRequest.Current as ResourceLoadResponse;
                // A missing response, or one whose load did not complete, leaves the sprite null;
                // setup does not stop.
                if (response != null && response.LoadCompleted)
                    characterSprite = response.LoadImage;
            }

            // Each enemy is a copy of the prefab, created directly as a child of enemyRoot.
            EnemyComponent enemy = Instantiate(enemyPrefab, enemyRoot);
            // Names count from Enemy1, one more than the list index; the enemy at index 0 is named
            // Enemy1 and the third is Enemy3.
            enemy.gameObject.name = "Enemy" + (i + 1);
            // Subscribed before Init, so any 0 HP report from the new enemy reaches
            // EnemyAsphyxiaHandler. The next SetupEnemies removes this subscription before
            // destroying the enemy.
            enemy.asphyxiaHandler += EnemyAsphyxiaHandler;

            // Uses -1 as the attribute when no unit data was found.
            int attribute = (unit == null) ? -1 : unit.CharacterParam.attribute;
            // Only attributes 0 to 3 index the color table; -1 or any value of 4 or more falls
            // back to white. For example, attribute 2 picks the third color.
            Color attributeColor = (attribute >= 0 && attribute < attributeColors.Length) ? attributeColors[attribute] : Color.white;
            // Takes the position straight from the data's X and Y; a null entry is placed at
            // Vector2.zero.
            Vector2 position = (enemyData == null) ? Vector2.zero : new Vector2(enemyData.PositionX, enemyData.PositionY);
            // Init receives everything it uses in one call, including the gauge sprite shared by
            // all enemies, so each enemy is set up before it joins the list.
            enemy.Init(i, enemyData, unit, position, characterSprite, enemyGaugeSprite, attributeColor);

            // Added in loop order, so each enemy's list index equals the i passed to its Init.
            enemies.Add(enemy);
        }

        // EnemyComponent.Init leaves an enemy inactive when its data or its unit is missing.
        isActive = enemies.TrueForAll(x => x.IsActive);
    }

    /// <summary>
    /// 登場演出
    /// </summary>
    public IEnumerator AppearStage()
    {
        // Entrances play one enemy at a time, each waiting for the previous one to finish. Every
        // enemy in the list takes part, including inactive ones.
        foreach (EnemyComponent enemy in enemies)
        {
            yield return StartCoroutine(enemy.AppearStage());
        }
        // A fixed half-second pause after the last entrance, before control returns to the battle
        // flow.
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// ゲーム中のみ、ステージ移動時に敵を削除
    /// </summary>
    public void DeleteEnemy()
    {
        // Hides the message first, so no action text stays on screen once the enemies are removed.
        HideEnemyActionMessage();
        // Calls each enemy's own DeleteEnemy. Unlike SetupEnemies, this neither destroys the
        // objects nor clears the list, so the entries stay until the next SetupEnemies replaces
        // them.
        foreach (EnemyComponent enemy in enemies)
        {
            enemy.DeleteEnemy();
        }
    }

    /// <summary>
    /// 窒息（HP0）ハンドラ
    /// </summary>
    private void EnemyAsphyxiaHandler(EnemyComponent enemy)
    {
        // Once every enemy of the wave is at 0 HP the battle stops taking input; the caller's own
        // flow (DeadEnemy, then IsDead) moves it on to the stage clear, so EnemyDead is not raised
        // here (BattleManager.EnemyDead would start a second stage clear).
        if (enemies.TrueForAll(x => x.IsAsphyxia || x.IsDead))
        {
            // Each enemy that reaches 0 HP runs this check again. With three enemies, the bridge
            // is told only on the third report, when no enemy is still standing.
            Singleton<BattleBridgeManager>.Instance.EnemyAsphyxia();
        }
    }

    #endregion

    #region 行動

    /// <summary>
    /// 行動前アクション（最初のターンの前、マスターのターン0の行動を行う）
    /// </summary>
    public IEnumerator PreAction()
    {
        // Works on a snapshot of the living enemies, taken once. An enemy that drops to 0 HP
        // during another enemy's pre-action is still visited, but the IsAlive check inside stops
        // it before it acts.
        foreach (EnemyComponent enemy in GetAllEnemies())
        {
            // The list is the enemy's own; it is copied so that nothing the routine does changes
            // this loop.
            foreach (EnemyActionTypes actionType in new List<EnemyActionTypes>(enemy.PreAction()))
            {
                // This break ends only the current enemy's pre-action list; the outer loop goes on
                // to the next enemy.
                if (!IsAlive(enemy)) break;

                // Passing true marks the call as a pre-action for the routines that accept
                // preAction.
                IEnumerator routine = Attack(enemy, actionType, true);
                // A type with no routine is skipped with no message and no wait.
                if (routine == null) continue;

                // Each routine finishes before the next one starts, and the message is hidden
                // afterwards so the next routine begins with a cleared label.
                yield return StartCoroutine(routine);
                HideEnemyActionMessage();

                // Once the player is dead, yield break ends the whole pre-action phase, not just
                // this enemy's list.
                if (Singleton<PlayerManager>.Instance.IsDead) yield break;
            }
        }
    }

    /// <summary>
    /// 行動ターン経過：行動カウントを進め、行動する敵の行動を行う
    /// </summary>
    public IEnumerator ActionTurnElapsed()
    {
        // One pass over the snapshot of living enemies, in list order. An enemy that reaches 0 HP
        // earlier in the pass is skipped by the IsAlive check when its turn comes.
        foreach (EnemyComponent enemy in GetAllEnemies())
        {
            if (!IsAlive(enemy)) continue;

            // A paralysed enemy neither acts nor counts down this turn.
            if (enemy.IsParalysis)
            {
                // The paralysis effect plays and the loop waits one second. ActionTurnElapsed is
                // not called, so this enemy's action count does not advance this turn.
                enemy.ParalysisEffect();
                yield return new WaitForSeconds(1f);
                continue;
            }

            // Advances the enemy's own action count and returns the action due now, or None when
            // no action is due yet.
            EnemyActionTypes actionType = enemy.ActionTurnElapsed();
            if (actionType == EnemyActionTypes.None) continue;

            IEnumerator routine = Attack(enemy, actionType);
            if (routine == null) continue;

            // The message is hidden after each routine, in case a routine left its label showing.
            yield return StartCoroutine(routine);
            HideEnemyActionMessage();
            // A 0.3 second gap separates one enemy's action from the next enemy's turn.
            yield return new WaitForSeconds(0.3f);

            // This is break, not yield break. The remaining enemies do not act, but
            // FinishActionTurn below still runs for every enemy.
            if (Singleton<PlayerManager>.Instance.IsDead) break;
        }

        // Runs over the full list, including enemies that are dead, at 0 HP or paralysed this
        // turn, so every enemy closes the turn the same way.
        foreach (EnemyComponent enemy in enemies)
        {
            enemy.FinishActionTurn();
        }
    }

    /// <summary>
    /// ターン状態異常ダメージ（毒）
    /// </summary>
    public IEnumerator DamageOverTurn()
    {
        // Only enemies alive at the start of the phase get their damage-over-turn tick, one after
        // another. An enemy brought to 0 HP by its tick stays in the list until DeadEnemy takes it
        // through its death.
        foreach (EnemyComponent enemy in GetAllEnemies())
        {
            yield return StartCoroutine(enemy.DamageOverTurn());
        }
    }

    /// <summary>
    /// ターン経過
    /// </summary>
    public void TurnElapsed()
    {
        // Every enemy in the list gets the turn tick, living or not; there is no IsAlive filter
        // here.
        foreach (EnemyComponent enemy in enemies)
        {
            enemy.TurnElapsed();
        }
    }

    /// <summary>
    /// ダメージ確定：HPゲージのアニメーションを始める。どれかの敵がダメージ演出中ならtrue。
    /// </summary>
    public bool FinishDamage()
    {
        // Starts false, so with no active enemy, or none still animating damage, the method
        // returns false.
        bool finish = false;
        foreach (EnemyComponent enemy in enemies)
        {
            // Every enemy's gauge is started, so no short-circuit here.
            if (enemy.IsActive && enemy.FinishDamage())
                finish = true;
        }
        return finish;
    }

    /// <summary>
    /// HP0の敵を倒す（消滅演出とドロップ）
    /// </summary>
    public IEnumerator DeadEnemy()
    {
        // Iterates a copy, so any change to enemies while a death coroutine waits cannot break the
        // loop.
        foreach (EnemyComponent enemy in new List<EnemyComponent>(enemies))
        {
            // Only active enemies at 0 HP that are not yet marked dead go through Dead, one after
            // another. An enemy already marked dead is skipped, so a second call does not replay
            // its death.
            if (enemy.IsActive && enemy.IsAsphyxia && !enemy.IsDead)
            {
                yield return StartCoroutine(enemy.Dead());
            }
        }
    }

    /// <summary>
    /// 通常攻撃へのカウンター
    /// </summary>
    public IEnumerator AttackCounterAction()
    {
        // Each living enemy answers the normal attacks it received, in list order. The loop ends
        // as soon as a counter leaves the player dead.
        foreach (EnemyComponent enemy in GetAllEnemies())
        {
            // AttackCounter is read for every living enemy, even one that then does nothing,
            // because CounterAction returns at once for an empty list or a paralysed enemy.
            yield return StartCoroutine(CounterAction(enemy, enemy.AttackCounter()));
            if (Singleton<PlayerManager>.Instance.IsDead) yield break;
        }
    }

    /// <summary>
    /// スキル攻撃へのカウンター
    /// </summary>
    public IEnumerator SkillAttackCounterAction()
    {
        // Same flow as AttackCounterAction, but uses the list of players who hit this enemy with a
        // skill.
        foreach (EnemyComponent enemy in GetAllEnemies())
        {
            // The player check after each enemy stops the remaining counters once the player is
            // dead.
            yield return StartCoroutine(CounterAction(enemy, enemy.SkillAttackCounter()));
            if (Singleton<PlayerManager>.Instance.IsDead) yield break;
        }
    }

    /// <summary>
    /// カウンター攻撃：攻撃してきたプレイヤーに反撃する
    /// </summary>
    private IEnumerator CounterAction(EnemyComponent enemy, List<int> playerNoList)
    {
        // The counter lists are taken (and so emptied) before the paralysis check, as on the
        // players' side: a paralysed enemy's counter is used up without a hit.
        if (playerNoList.Count == 0) yield break;
        // Paralysis ends the counter after the empty-list check, so a paralysed enemy neither
        // pauses nor attacks.
        if (enemy.IsParalysis) yield break;

        List<EnemyAttackDamageInfo> attackInfo = new List<EnemyAttackDamageInfo>();
        // Distinct gives each player at most one counter hit per call. For example, a list of 2,
        // 2, 3 gives one hit on player 2 and one on player 3, in order of first appearance.
        foreach (int playerNo in playerNoList.Distinct())
        {
            SlammerPlayer player = Singleton<PlayerManager>.Instance.GetPlayerOfNo(playerNo);
            // A number with no matching player is skipped, so a counter can end up with no hits at
            // all.
            if (player == null) continue;

            // Counter hits use half the enemy's attack and are marked as counters, so they do not
            // set off the player's own counter.
            attackInfo.Add(new EnemyAttackDamageInfo(player, CalculationDamage(0.5f, enemy, player, true)));
        }
        // With no valid player left, there is no pause and no attack.
        if (attackInfo.Count == 0) yield break;

        // A short 0.2 second pause before the counter hits start.
        yield return new WaitForSeconds(0.2f);
        // All counter hits go through a single AttackDamageAction call with no interval argument,
        // unlike MultiAttackAction, which passes one.
        yield return StartCoroutine(enemy.AttackDamageAction(attackInfo));
    }

    #endregion

    #region 対象の取得

    /// <summary>
    /// 生きている敵（HPが残っている敵）
    /// </summary>
    private bool IsAlive(EnemyComponent enemy)
    {
        // All four conditions must hold. An enemy at 0 HP counts as not alive even before
        // DeadEnemy marks it dead, so it cannot act, be targeted or counter in the meantime.
        return enemy != null && enemy.IsActive && !enemy.IsAsphyxia && !enemy.IsDead;
    }

    /// <summary>
    /// 生きている全ての敵（コピー）
    /// </summary>
    public List<EnemyComponent> GetAllEnemies()
    {
        // FindAll returns a new list. Callers can iterate it while enemies changes, and changing
        // the result does not touch the wave.
        return enemies.FindAll(IsAlive);
    }

    /// <summary>
    /// 単体攻撃の対象：その属性を弱点とする敵、いなければその属性に強くない敵、いなければ先頭の敵。
    /// -1は属性を問わず先頭の敵。生きている敵がいなければnull。
    /// </summary>
    public EnemyComponent GetSingleTarget(int attribute)
    {
        // Only living enemies are candidates, searched in list order.
        List<EnemyComponent> targets = GetAllEnemies();
        // With no living enemy the result is null, whatever the attribute.
        if (targets.Count == 0) return null;
        // A negative attribute skips the matchup search and returns the first living enemy.
        if (attribute < 0) return targets[0];

        // First choice is the first living enemy whose weak attribute equals the given one.
        EnemyComponent target = targets.Find(x => x.WeakAttribute == attribute);
        // Second choice is the first living enemy that is not strong against the attribute. For
        // example, with attribute 1, no weakness match, A strong against 1 and B strong against 3,
        // B is chosen.
        if (target == null)
            target = targets.Find(x => x.StrongAttribute != attribute);
        // When every living enemy is strong against the attribute, the first living enemy is taken
        // anyway.
        if (target == null)
            target = targets[0];
        return target;
    }

    /// <summary>
    /// ENEMYNOの敵（生きていなければnull）
    /// </summary>
    public EnemyComponent GetEnemyOfNo(int enemyNo)
    {
        // Searches the whole list by number, so a number that belongs to a dead or 0 HP enemy
        // gives null rather than some other enemy.
        return enemies.Find(x => IsAlive(x) && x.EnemyNo == enemyNo);
    }

    /// <summary>
    /// タイプに一致する生きている敵
    /// </summary>
    public List<EnemyComponent> GetTypeEnemies(List<int> typeCodes)
    {
        // A null list gives an empty result; an empty list also matches nothing, through Contains
        // below.
        if (typeCodes == null) return new List<EnemyComponent>();
        // Returns each living enemy whose type code is in the list, in list order. A code that
        // appears twice in typeCodes does not add an enemy twice.
        return enemies.FindAll(x => IsAlive(x) && typeCodes.Contains(x.EnemyTypeCode));
    }

    /// <summary>
    /// 敵のスラマー。The enemies of this battle are the 2D EnemyComponents, which have no slammer
    /// on the board, so the list is empty and the HP searches below find nothing.
    /// </summary>
    public List<SlammerComponent> GetAllEnemySlammer()
    {
        // A new empty list on each call, so a caller can add to it without affecting anything
        // else.
        return new List<SlammerComponent>();
    }

    /// <summary>
    /// HPが一番高い敵スラマー（なければnull）
    /// </summary>
    public SlammerComponent GetHigherHPSlammer()
    {
        // Starts at null, which is also the result when the list is empty.
        SlammerComponent ret = null;
        foreach (SlammerComponent slammer in GetAllEnemySlammer())
        {
            // Slammers without Parameter are skipped. The strict comparison keeps the first
            // slammer on a tie: with HP 10, 30, 30 the first slammer with 30 wins.
            if (slammer.Parameter != null && (ret == null || ret.Parameter.HP < slammer.Parameter.HP))
                ret = slammer;
        }
        // Null when no slammer with Parameter was found, as happens with the list built above.
        return ret;
    }

    /// <summary>
    /// HPが一番低い敵スラマー（なければnull）
    /// </summary>
    public SlammerComponent GetLowerHPSlammer()
    {
        // Starts at null, which is also the result when the list is empty.
        SlammerComponent ret = null;
        foreach (SlammerComponent slammer in GetAllEnemySlammer())
        {
            // Mirror of GetHigherHPSlammer with the comparison reversed: with HP 30, 10, 10 the
            // first slammer with 10 is kept.
            if (slammer.Parameter != null && (ret == null || ret.Parameter.HP > slammer.Parameter.HP))
                ret = slammer;
        }
        // Null when no slammer with Parameter was found.
        return ret;
    }

    #endregion

    #region アクションの共通処理

    /// <summary>
    /// アクションのメッセージを表示する
    /// </summary>
    void ShowEnemyActionMessage(string message, Vector3 position)
    {
        // Text is set before the object is shown, so the label never displays the previous message
        // at the new position.
        enemyActionMessageText.text = message;
        // Takes a world position and applies it to the label's transform directly.
        enemyActionMessageText.transform.position = position;
        // Each call overwrites the one label; only one message can be visible at a time.
        enemyActionMessageText.gameObject.SetActive(true);
    }

    /// <summary>
    /// アクションのメッセージを非表示にする
    /// </summary>
    void HideEnemyActionMessage()
    {
        // Only deactivates the object; the old text stays on the component until the next message
        // replaces it.
        enemyActionMessageText.gameObject.SetActive(false);
    }

    /// <summary>
    /// メッセージを表示して待つ（メッセージがなければ何もしない）
    /// </summary>
    IEnumerator ShowEnemyActionMessageFor(string message, Vector3 position, float time)
    {
        // A null or empty message also skips the wait, so time is ignored and the caller continues
        // at once.
        if (string.IsNullOrEmpty(message)) yield break;

        // The message is shown over the given position for the given time.
        ShowEnemyActionMessage(message, position);
        yield return new WaitForSeconds(time);
        // Hidden at the end, so each timed message clears itself before the next step.
        HideEnemyActionMessage();
    }

    /// <summary>
    /// 単体攻撃：アクション名 → 攻撃 → 説明
    /// </summary>
    IEnumerator SingleAttackAction(EnemyComponent attacker, SlammerPlayer target, float rate,
        string message = null, float messageTime = 0f, string afterMessage = null, float afterTime = 0f)
    {
        // If either is null the action ends with no message and no hit.
        if (attacker == null || target == null) yield break;

        // The action name is shown over the attacker, then hidden before the hit; it is skipped
        // when message is null.
        yield return StartCoroutine(ShowEnemyActionMessageFor(message, attacker.CenterPosition, messageTime));

        // A single hit, with damage computed at this moment from the attacker's current attack and
        // buffs.
        yield return StartCoroutine(attacker.AttackDamageAction(new List<EnemyAttackDamageInfo> {
            new EnemyAttackDamageInfo(target, CalculationDamage(rate, attacker, target, false))
        }));

        // The after-message is shown at the enemies' center, not over the attacker, and is skipped
        // when afterMessage is null.
        yield return StartCoroutine(ShowEnemyActionMessageFor(afterMessage, enemyCenterTarget.position, afterTime));
    }

    /// <summary>
    /// 単体攻撃：アクション名 → 攻撃前の説明 → 攻撃
    /// </summary>
    IEnumerator SingleAttackActionBeforeMessage(EnemyComponent attacker, SlammerPlayer target, float rate,
        string message, float messageTime, string beforeMessage, float beforeTime)
    {
        // If either is null the action ends with no message and no hit.
        if (attacker == null || target == null) yield break;

        // Both messages run before the hit: first the action name over the attacker, then the
        // explanation at the enemies' center.
        yield return StartCoroutine(ShowEnemyActionMessageFor(message, attacker.CenterPosition, messageTime));
        // Each message waits its own time, so the hit is delayed by messageTime plus beforeTime
        // when both are set.
        yield return StartCoroutine(ShowEnemyActionMessageFor(beforeMessage, enemyCenterTarget.position, beforeTime));

        // Damage is computed only after both messages, so it reflects the buffs at that point.
        yield return StartCoroutine(attacker.AttackDamageAction(new List<EnemyAttackDamageInfo> {
            new EnemyAttackDamageInfo(target, CalculationDamage(rate, attacker, target, false))
        }));
    }

    /// <summary>
    /// 複数攻撃：アクション名 → 対象ごとに攻撃（同じプレイヤーが何度も入りうる） → 説明
    /// </summary>
    IEnumerator MultiAttackAction(EnemyComponent attacker, List<SlammerPlayer> targets, float rate,
        string message = null, float messageTime = 0f, string afterMessage = null, float afterTime = 0f, float attackInterval = 0.15f)
    {
        // A null attacker, a null list or an empty list ends the action before any message.
        if (attacker == null || targets == null || targets.Count == 0) yield break;

        // The action name is shown over the attacker first, if there is one.
        yield return StartCoroutine(ShowEnemyActionMessageFor(message, attacker.CenterPosition, messageTime));

        // All damage is computed up front, before any hit lands, so later hits do not see changes
        // caused by earlier ones.
        List<EnemyAttackDamageInfo> attackInfo = new List<EnemyAttackDamageInfo>();
        // A player listed twice gets two entries, so is hit twice, each with the same computed
        // damage.
        foreach (SlammerPlayer target in targets)
        {
            // Null entries are dropped. If every entry is null, AttackDamageAction still runs,
            // with an empty list.
            if (target == null) continue;
            attackInfo.Add(new EnemyAttackDamageInfo(target, CalculationDamage(rate, attacker, target, false)));
        }
        // attackInterval, 0.15 seconds by default, spaces the hits.
        yield return StartCoroutine(attacker.AttackDamageAction(attackInfo, attackInterval));

        // The after-message is shown at the enemies' center, as in SingleAttackAction.
        yield return StartCoroutine(ShowEnemyActionMessageFor(afterMessage, enemyCenterTarget.position, afterTime));
    }

    /// <summary>
    /// ダメージ計算（敵→プレイヤー）。The enemy's attack times the rate, then the same steps as
    /// the players' side: attribute matchup (the target weak to the enemy's attribute takes 1.5
    /// times, strong 0.7 times), the enemy's attack buffs, its attribute attack buffs, the
    /// target's attribute defence buffs, then the target's damage reduction. At least 1.
    /// </summary>
    AttackDamageInfo CalculationDamage(float rate, EnemyComponent attacker, SlammerPlayer target, bool counterAttack)
    {
        // Returns null when the attacker, the target or the attacker's data is missing, and that
        // null goes into the caller's damage info.
        if (attacker == null || target == null || attacker.Data == null) return null;

        // The enemy's attribute drives both the matchup check and the attribute buffs below.
        int attackAttribute = attacker.EnemyAttribute;
        DamageAttributeTypes damageAttribute = DamageAttributeTypes.Normal;
        BattleBridgeManager bridge = Singleton<BattleBridgeManager>.Instance;

        // Worked in double, and only truncated at the end. Example: Attack 100 at rate 0.5 gives
        // 50.
        double tempDamage = (double)attacker.Data.Attack * rate;

        // Weak is tested first, so a target whose weak and strong attributes both equal the
        // enemy's takes 1.5 times. Continuing the example, 50 becomes 75 on a weak target, or 35
        // on a strong one.
        if (target.PlayerWeakAttribute == attackAttribute)
        {
            tempDamage *= 1.5;
            damageAttribute = DamageAttributeTypes.Weak;
        }
        else if (target.PlayerStrongAttribute == attackAttribute)
        {
            tempDamage *= 0.7;
            damageAttribute = DamageAttributeTypes.Strong;
        }

        // Each buff step scales the running total, so the steps compound: an attack buff value of
        // 0.2 turns 75 into 90.
        tempDamage += tempDamage * bridge.GetAttackBuffValue(attacker.BuffList, attacker.DeBuffList);
        // Attribute attack buff for the enemy's own attribute, applied to the already buffed
        // total; a value of 0 leaves 90 as it is.
        tempDamage += tempDamage * bridge.GetAttackAttributeBuffValue(attackAttribute, attacker.BuffList, attacker.DeBuffList);
        // The defence buff is subtracted as a fraction: 0.1 turns 90 into 81. A value of 1 or more
        // takes the total to 0 or below, and the floor below then raises it to 1.
        tempDamage -= tempDamage * bridge.GetDefenceAttributeBuffValue(attackAttribute, target.BuffList, target.DeBuffList);
        // Multiplied rather than added: a reduce value of 0.5 halves 81 to 40.5, and 1 leaves it
        // unchanged.
        tempDamage *= bridge.GetDamageReduceValue(target.BuffList);

        // The cast drops the fraction, so 40.5 becomes 40.
        int totalDamage = (int)tempDamage;
        // Any result below 1, including 0 or a negative value, becomes 1, so every computed hit
        // does at least 1 damage.
        if (totalDamage <= 0)
            totalDamage = 1;

        // The fourth argument is always false here; the last one is the counter flag passed in by
        // the caller.
        return new AttackDamageInfo(totalDamage, attackAttribute, damageAttribute, false, counterAttack);
    }

    #endregion
}
