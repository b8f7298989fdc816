// The action routines the switch in EnemyManager.cs names and no other file holds. Nothing in the code tells
// what each one does, so each is the plain hit the present routines build on: one attack on a random player
// at the attacker's normal rate (1), with no caption. Those the switch calls with preAction take the flag
// and hit the same way. Generated once from the switch's call shapes.
using System.Collections;

public partial class EnemyManager : Singleton<EnemyManager> {
    IEnumerator EnemyAction1(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction5(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction6(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction7(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction8(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction9(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction10(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction11(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction12(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction13(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction14(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction15(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction16(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction17(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction18(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction19(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction20(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction21(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction22(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction23(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction24(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction25(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction26(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction27(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction28(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction29(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction30(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction31(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction32(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction33(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction34(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction59(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction60(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction61(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction62(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction63(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction64(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction65(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction66(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction67(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction68(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction69(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction70(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction71(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction72(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction73(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction74(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction75(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction76(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction77(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction78(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction79(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction80(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction81(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction82(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction83(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction84(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction85(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction86(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction87(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction88(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction89(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction90(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction91(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction92(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction93(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction94(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction95(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction96(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction97(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction98(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction99(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction100(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction101(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction102(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction103(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction104(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction105(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction106(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction107(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction108(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction109(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction110(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction111(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction112(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction113(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction114(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction115(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction116(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction117(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction118(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction119(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction120(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction121(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction122(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction123(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction124(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction125(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction126(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction127(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction128(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction129(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction130(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction131(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction132(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction133(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction134(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction135(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction136(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction137(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction138(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction139(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction140(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction141(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction142(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction143(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction144(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction145(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction146(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction147(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction148(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction149(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction150(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction151(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction152(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction153(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction154(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction155(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction156(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction157(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction158(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction159(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction160(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction161(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction162(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction163(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction164(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction165(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction166(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction167(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction168(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction169(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction170(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction171(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction172(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction173(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction174(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction175(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction176(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction177(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction178(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction179(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction180(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction181(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction182(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction183(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction184(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction185(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction186(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction187(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction188(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction189(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction190(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction191(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction192(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction193(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction194(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction195(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction196(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction197(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction198(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction199(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction200(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction201(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction202(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction203(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction204(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction205(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction206(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction207(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction208(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction209(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction210(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction211(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction212(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction213(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction214(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction215(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction216(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction217(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction218(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction219(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction220(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction221(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction222(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction223(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction224(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction225(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction226(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction227(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction228(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction229(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction230(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction231(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1000(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1001(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1002(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1003(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1004(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1005(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1006(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1007(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1008(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1009(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1010(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1011(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1012(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1013(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1014(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1015(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1016(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1017(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1018(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1019(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1020(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1021(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1022(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1023(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1024(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1025(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1026(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1027(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1028(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1029(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1030(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1031(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1032(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1033(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1034(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1035(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1036(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1037(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1038(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1039(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1040(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1041(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1042(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1043(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1044(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1045(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1046(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1047(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1048(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1049(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1050(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1051(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1052(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1053(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1054(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1055(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1056(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1057(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1058(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1059(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1060(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1061(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1062(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1063(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1064(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1065(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1066(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1067(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1068(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1069(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1070(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1071(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1072(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1073(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1074(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1075(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1076(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1077(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1078(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1079(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1080(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1081(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1082(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1083(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1084(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1085(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1086(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1087(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1088(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1089(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1090(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1091(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1092(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1093(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1094(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1095(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1096(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1097(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1098(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1099(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1100(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1101(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1102(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1103(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1104(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1105(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1106(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1107(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1108(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1109(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1110(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1111(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction1112(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2000(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2001(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2002(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2003(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2004(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2005(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2006(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2007(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2008(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2009(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2010(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2011(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2012(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2013(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2014(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2015(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2016(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2017(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2018(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2019(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2020(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2021(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2022(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2023(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2024(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2025(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2026(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2027(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2028(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2029(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2030(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2031(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2032(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2033(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2034(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2035(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2036(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2037(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2038(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2039(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2040(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2041(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2042(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2043(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2044(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2045(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2046(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2047(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2048(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2049(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2050(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2051(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2052(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2053(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2054(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2055(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2056(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2057(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2058(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2059(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2060(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2061(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2062(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2063(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2064(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2065(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2066(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2067(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2068(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2069(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2070(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2071(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2072(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2073(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2074(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2075(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2076(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2077(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2078(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2079(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2080(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2081(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2082(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction2083(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3000(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3001(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3002(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3003(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3004(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3005(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3006(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3007(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3008(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3009(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3010(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3011(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3012(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3013(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3014(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3015(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3016(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3017(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3018(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3019(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3020(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3021(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3022(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3023(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3024(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3025(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3026(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3027(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3028(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3029(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3030(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3031(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3032(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3033(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3034(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3035(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3036(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3037(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3038(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3039(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3040(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3041(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3042(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3043(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3044(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3045(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3046(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3047(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3048(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3049(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3050(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3051(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3052(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3053(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3054(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3055(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3056(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3057(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3058(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3059(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3060(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3061(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3062(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3063(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3064(EnemyComponent attacker, bool preAction) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3065(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3066(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3067(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction3068(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4000(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4001(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4002(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4003(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4004(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4005(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4006(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4007(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4008(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4009(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4010(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4011(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4012(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4013(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4014(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4015(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4016(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4017(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4018(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4019(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4020(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4021(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4022(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4023(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4024(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4025(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4026(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4027(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4028(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4029(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4030(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4031(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4032(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4033(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4034(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4035(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4036(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4037(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4038(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4039(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4040(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4041(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4042(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4043(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4044(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4045(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4046(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4047(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4048(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4049(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4050(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4051(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4052(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4053(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4054(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4055(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4056(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4057(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4058(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4059(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4060(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4061(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4062(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction4063(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction5000(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction5001(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
    IEnumerator EnemyAction5002(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }
}
