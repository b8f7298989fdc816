// The action routines the switch in EnemyManager.cs names and no other file holds. Nothing in the code tells
// what each one does, so each is the plain hit the present routines build on (PlainHit). Those the switch
// calls with preAction take the flag and hit the same way.
using System.Collections;

public partial class EnemyManager : Singleton<EnemyManager> {
    // One attack on a random player at the attacker's normal rate (1), with no caption.
    IEnumerator PlainHit(EnemyComponent attacker) { return SingleAttackAction(attacker, Singleton<PlayerManager>.Instance.GetRandomPlayer(), 1f); }

    /// <summary>
    /// Neither this method nor PlainHit contains a yield, so neither is an iterator. The whole
    /// chain runs the moment the switch calls EnemyAction1. GetRandomPlayer is asked for a target
    /// right then. What comes back is the object SingleAttackAction returns for that target, handed
    /// through unchanged rather than wrapped here.
    /// </summary>
    IEnumerator EnemyAction1(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// To give this action behaviour of its own, change only the body and keep the name. The switch
    /// in EnemyManager.cs reaches the method by that exact name, so a rename leaves the switch's
    /// reference unresolved and the project stops compiling.
    /// </summary>
    IEnumerator EnemyAction2(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// attacker is passed unchanged to PlainHit and from there to SingleAttackAction. Nothing at
    /// this layer checks it, so a null attacker reaches SingleAttackAction exactly as the switch
    /// supplied it.
    /// </summary>
    IEnumerator EnemyAction4(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction5(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Singleton&lt;PlayerManager&gt;.Instance is read anew on each call rather than held in a
    /// field. The target therefore comes from whichever PlayerManager instance is current at the
    /// moment the switch calls this action, not from one captured earlier.
    /// </summary>
    IEnumerator EnemyAction6(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction7(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Calling this action twice in one turn asks GetRandomPlayer twice, so the two returned
    /// attacks can aim at different players. Nothing here remembers or reuses the previous pick.
    /// </summary>
    IEnumerator EnemyAction8(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction9(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// If GetRandomPlayer throws, the exception surfaces here, inside the switch's call. It does
    /// not wait until the returned enumerator is advanced, because C# evaluates the argument list
    /// before SingleAttackAction is entered.
    /// </summary>
    IEnumerator EnemyAction10(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction11(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// This is the last of the run from 1 to 12 that takes the attacker alone. The six methods
    /// below it add a second parameter, so a body copied downward from here needs its signature
    /// adjusted.
    /// </summary>
    IEnumerator EnemyAction12(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 13 to 18 declare preAction as a second parameter to match the two-argument call in
    /// the switch. Keep the parameter when rewriting the body: if the switch still passes two
    /// arguments and the method accepts one, the call no longer compiles.
    /// </summary>
    IEnumerator EnemyAction13(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction14(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Each of 13 to 18 builds its attack the same way as the one-argument methods above. The first
    /// argument of SingleAttackAction is the attacker and the rate is the literal 1f, so no
    /// caller-side value can scale this hit.
    /// </summary>
    IEnumerator EnemyAction15(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction16(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction17(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// This is the last of the two-parameter run. From the next line through 30, the signature goes
    /// back to the attacker alone.
    /// </summary>
    IEnumerator EnemyAction18(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 19 to 30 take only the attacker, mirroring 1 to 12. The switch's call for each must
    /// stay single-argument as long as the signature does.
    /// </summary>
    IEnumerator EnemyAction19(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction20(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction21(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Worked trace: with attacker A, EnemyAction22(A) becomes PlainHit(A), which becomes
    /// SingleAttackAction(A, p, 1f). Here p is the player GetRandomPlayer returned during this
    /// call, and the result of that last call is exactly what the switch receives.
    /// </summary>
    IEnumerator EnemyAction22(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction23(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction24(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction25(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// The value handed back is not cached anywhere in this class. A fresh call to
    /// SingleAttackAction is made every time the switch reaches this action, so no state carries
    /// over from an earlier use.
    /// </summary>
    IEnumerator EnemyAction26(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction27(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction28(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction29(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction30(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 31 to 34 take preAction again, the same shape as 13 to 18. The routine that follows
    /// 34 here is 59, which keeps this two-parameter form.
    /// </summary>
    IEnumerator EnemyAction31(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction32(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction33(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction34(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 59 to 61 keep the two-parameter signature. Method 62 on the next lines returns to
    /// the attacker alone, so any edit that copies a body across this boundary must match each
    /// method's own parameter list.
    /// </summary>
    IEnumerator EnemyAction59(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction60(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction61(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 62 through 70 are one-argument. From 71 to 75 the shape alternates: 71, 73 and 75
    /// take preAction, while 72 and 74 take only the attacker. Check each line before editing this
    /// stretch.
    /// </summary>
    IEnumerator EnemyAction62(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction63(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction64(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction65(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction66(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Because these methods are private members of the partial EnemyManager, only code inside that
    /// class can call them. Changing a signature here affects only the switch and any other caller
    /// within EnemyManager's parts.
    /// </summary>
    IEnumerator EnemyAction67(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction68(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction69(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction70(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction71(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Method 72 sits between two flag-taking methods but takes the attacker alone. Its call in the
    /// switch must pass a single argument even though its neighbours receive two.
    /// </summary>
    IEnumerator EnemyAction72(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction73(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction74(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction75(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 76 through 103 form a long one-argument stretch. The single exception in the band
    /// from 76 to 122 is 104.
    /// </summary>
    IEnumerator EnemyAction76(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction77(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction78(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction79(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction80(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// The random target is fixed before the enumerator reaches the switch. If the caller holds the
    /// returned enumerator for some frames before running it, the attack still aims at the player
    /// picked when this method was called, even if the party has changed since.
    /// </summary>
    IEnumerator EnemyAction81(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction82(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction83(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction84(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction85(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// The 1f passed through PlainHit is a literal, not a field or attacker property. Changing one
    /// action's strength therefore means writing its own SingleAttackAction call here instead of
    /// editing PlainHit, which would change the hit of every action that routes through it.
    /// </summary>
    IEnumerator EnemyAction86(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction87(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction88(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction89(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction90(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Editing PlainHit alters every action in this file at once, since all of them, one-argument
    /// and two-argument alike, return its result. Put per-action changes in the individual method
    /// bodies instead.
    /// </summary>
    IEnumerator EnemyAction91(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction92(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction93(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction94(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction95(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction96(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction97(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction98(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction99(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction100(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction101(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction102(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction103(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 104 is the lone two-parameter method between 76 and 122. Its neighbours 103 and 105
    /// take the attacker only.
    /// </summary>
    IEnumerator EnemyAction104(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 105 through 122 return to the one-argument form and stay there until 123.
    /// </summary>
    IEnumerator EnemyAction105(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction106(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction107(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction108(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction109(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction110(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction111(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction112(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction113(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction114(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction115(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Each of these bodies is a single return of PlainHit's result. Any setup an action needs
    /// before its attack, such as choosing a different target, has to happen before the call to
    /// SingleAttackAction, since GetRandomPlayer's pick is passed in as that call is made.
    /// </summary>
    IEnumerator EnemyAction116(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction117(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction118(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction119(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction120(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction121(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction122(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 123 takes preAction and 124 does not. Methods 125 through 133 all take it, so the
    /// two-argument calls in the switch for these nine must stay in step with their signatures.
    /// </summary>
    IEnumerator EnemyAction123(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction124(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction125(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction126(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction127(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction128(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction129(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction130(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction131(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction132(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction133(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// In this stretch 134 takes the attacker alone, 135 takes preAction, 136 does not, 137 does,
    /// and 138 through 150 are all one-argument.
    /// </summary>
    IEnumerator EnemyAction134(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction135(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction136(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction137(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction138(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction139(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction140(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction141(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// A null from GetRandomPlayer, if it can return one, is not caught here. It is passed as the
    /// target straight into SingleAttackAction.
    /// </summary>
    IEnumerator EnemyAction142(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction143(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction144(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction145(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction146(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction147(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction148(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction149(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction150(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 151 and 152 take preAction. Methods 153 through 157 take the attacker only, 158
    /// takes the flag, and 159 through 167 drop it again.
    /// </summary>
    IEnumerator EnemyAction151(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction152(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction153(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction154(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction155(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction156(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction157(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction158(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction159(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Swapping PlainHit for a direct SingleAttackAction call in one of these bodies keeps the
    /// eager behaviour, as long as no yield is added. Adding a yield turns the method into an
    /// iterator, and the target pick then waits until the caller first advances the enumerator.
    /// </summary>
    IEnumerator EnemyAction160(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction161(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction162(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction163(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction164(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction165(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction166(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction167(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 168 is the single two-parameter method between 159 and 178. Methods 169 through 178
    /// go back to the attacker alone.
    /// </summary>
    IEnumerator EnemyAction168(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction169(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction170(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction171(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction172(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction173(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction174(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction175(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction176(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction177(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction178(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 179 to 182 take preAction, while 183 and 184 do not. Methods 185 and 186 take it,
    /// 187 does not, and 188 to 194 all do.
    /// </summary>
    IEnumerator EnemyAction179(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction180(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction181(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction182(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction183(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction184(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction185(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction186(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Method 187 breaks the run of flag-taking methods on either side. Its switch call passes only
    /// the attacker.
    /// </summary>
    IEnumerator EnemyAction187(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction188(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction189(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction190(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction191(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction192(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction193(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction194(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 195 to 197 are one-argument, and 198 to 201 take preAction.
    /// </summary>
    IEnumerator EnemyAction195(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction196(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction197(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction198(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction199(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction200(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction201(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 202 to 204 take the attacker alone, 205 takes preAction, 206 does not, and 207 does.
    /// Methods 208 through 212 are one-argument again.
    /// </summary>
    IEnumerator EnemyAction202(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction203(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction204(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction205(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction206(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction207(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction208(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction209(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction210(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction211(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction212(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 213 to 217 take preAction. From 218 to 231 the shape alternates: 219, 221, 224 and
    /// 229 take the flag, and the rest take the attacker alone.
    /// </summary>
    IEnumerator EnemyAction213(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction214(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction215(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction216(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction217(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction218(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction219(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction220(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction221(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction222(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction223(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 224 takes preAction while 222, 223 and 225 on either side do not. This is easy to
    /// miss when copying a body along these lines.
    /// </summary>
    IEnumerator EnemyAction224(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction225(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction226(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction227(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction228(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction229(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction230(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 231 ends the run of three-digit routines that began at 59. The next method jumps to
    /// 1000.
    /// </summary>
    IEnumerator EnemyAction231(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 1000 through 1112 appear once each with no gaps, 113 in all, and every one takes
    /// only the attacker. The switch calls for this whole band are therefore single-argument.
    /// </summary>
    IEnumerator EnemyAction1000(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1001(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1002(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1003(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1004(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1005(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1006(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1007(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1008(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1009(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1010(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1011(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1012(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1013(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// As with the lower numbers, only the name ties this method to its case in the switch.
    /// Reordering these lines changes nothing, while renaming one breaks the switch's reference.
    /// </summary>
    IEnumerator EnemyAction1014(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1015(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1016(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1017(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1018(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1019(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1020(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1021(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1022(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1023(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1024(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1025(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1026(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1027(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1028(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1029(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1030(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1031(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1032(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1033(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// The attacker argument is the same object the switch received. Nothing here copies or
    /// replaces it before it reaches SingleAttackAction.
    /// </summary>
    IEnumerator EnemyAction1034(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1035(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1036(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1037(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1038(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1039(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1040(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1041(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1042(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1043(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1044(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1045(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1046(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1047(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1048(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1049(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1050(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1051(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1052(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1053(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Worked trace: if the switch calls EnemyAction1054(A) while PlayerManager's GetRandomPlayer
    /// yields player p, the switch gets back SingleAttackAction(A, p, 1f). A second call may get a
    /// different p.
    /// </summary>
    IEnumerator EnemyAction1054(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1055(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1056(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1057(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1058(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1059(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1060(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1061(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1062(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1063(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1064(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1065(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1066(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1067(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1068(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1069(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1070(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1071(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1072(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1073(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// An exception from Singleton&lt;PlayerManager&gt;.Instance or GetRandomPlayer appears at this
    /// method's call in the switch, not during iteration. Callers that wrap only the iteration in
    /// error handling will not catch it.
    /// </summary>
    IEnumerator EnemyAction1074(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1075(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1076(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1077(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1078(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1079(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1080(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1081(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1082(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1083(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1084(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1085(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1086(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1087(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1088(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1089(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1090(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1091(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1092(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1093(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Replacing this body with a custom routine only needs the method to still return an
    /// IEnumerator. The switch uses the return value, not any particular type behind it.
    /// </summary>
    IEnumerator EnemyAction1094(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1095(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1096(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1097(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1098(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1099(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1100(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1101(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1102(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1103(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1104(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1105(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1106(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1107(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1108(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1109(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1110(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction1111(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 1112 closes the 1000 band. The methods from 2000 reintroduce the preAction parameter
    /// for their first part.
    /// </summary>
    IEnumerator EnemyAction1112(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 2000 through 2043 all take preAction, 44 methods in a row. Their switch calls must
    /// pass two arguments.
    /// </summary>
    IEnumerator EnemyAction2000(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2001(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2002(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2003(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2004(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2005(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2006(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2007(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2008(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2009(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2010(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2011(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2012(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2013(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2014(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2015(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2016(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2017(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2018(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2019(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2020(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Each two-parameter body here builds the same attack as a one-argument body would. The target
    /// is chosen at call time and the rate is 1f.
    /// </summary>
    IEnumerator EnemyAction2021(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2022(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2023(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2024(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2025(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2026(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2027(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2028(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2029(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2030(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2031(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2032(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2033(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2034(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2035(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2036(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2037(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2038(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2039(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2040(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2041(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2042(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction2043(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Method 2044 starts the one-argument part of this band, which runs without a break through
    /// 2083.
    /// </summary>
    IEnumerator EnemyAction2044(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2045(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2046(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2047(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2048(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2049(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2050(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2051(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2052(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2053(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2054(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2055(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2056(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2057(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2058(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2059(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2060(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2061(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2062(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2063(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2064(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2065(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// The target for this action is fixed when the switch calls it. Holding the returned
    /// enumerator and starting it later still strikes the player picked at the call.
    /// </summary>
    IEnumerator EnemyAction2066(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2067(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2068(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2069(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2070(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2071(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2072(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2073(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2074(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2075(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2076(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2077(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2078(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2079(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2080(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2081(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2082(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction2083(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 3000 through 3044 take preAction. Methods 3045 to 3054 take the attacker alone, 3055
    /// to 3064 take the flag again, and 3065 to 3068 close the band with one argument.
    /// </summary>
    IEnumerator EnemyAction3000(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3001(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3002(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3003(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3004(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3005(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3006(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3007(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3008(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3009(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3010(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3011(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3012(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3013(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3014(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3015(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3016(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3017(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3018(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3019(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3020(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3021(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Changing this body to depend on preAction needs no change to the switch, since the flag is
    /// already declared here and passed in. Only a change to the parameter list itself requires
    /// editing the call.
    /// </summary>
    IEnumerator EnemyAction3022(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3023(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3024(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3025(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3026(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3027(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3028(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3029(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3030(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3031(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3032(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3033(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3034(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3035(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3036(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3037(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3038(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3039(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3040(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3041(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3042(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3043(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3044(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Method 3045 starts a ten-method one-argument run, ending at 3054.
    /// </summary>
    IEnumerator EnemyAction3045(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3046(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3047(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3048(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3049(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3050(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3051(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3052(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3053(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3054(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Method 3055 returns to the two-parameter form, which continues through 3064.
    /// </summary>
    IEnumerator EnemyAction3055(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3056(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3057(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3058(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3059(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3060(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3061(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3062(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3063(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    IEnumerator EnemyAction3064(EnemyComponent attacker, bool preAction) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 3065 to 3068 are the one-argument tail of the 3000 band.
    /// </summary>
    IEnumerator EnemyAction3065(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3066(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3067(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction3068(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 4000 through 4063 appear once each with no gaps, 64 in all, and every one takes only
    /// the attacker.
    /// </summary>
    IEnumerator EnemyAction4000(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4001(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4002(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4003(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4004(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4005(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4006(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4007(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4008(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4009(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4010(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4011(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4012(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4013(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4014(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4015(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4016(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4017(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4018(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4019(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4020(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4021(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4022(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4023(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4024(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4025(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4026(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4027(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Nothing in these bodies reads or writes a field of EnemyManager. Running any of these
    /// actions leaves the manager's own state as it was, apart from whatever SingleAttackAction
    /// does.
    /// </summary>
    IEnumerator EnemyAction4028(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4029(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4030(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4031(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4032(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4033(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4034(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4035(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4036(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4037(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4038(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4039(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4040(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4041(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4042(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4043(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4044(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4045(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4046(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4047(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4048(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4049(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4050(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4051(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4052(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4053(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4054(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4055(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4056(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4057(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4058(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4059(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4060(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4061(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4062(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction4063(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Methods 5000 to 5002 are the last routines in this file, all taking the attacker alone. Any
    /// new action added after them follows the same pattern: a name the switch can call and a body
    /// returning an IEnumerator.
    /// </summary>
    IEnumerator EnemyAction5000(EnemyComponent attacker) { return PlainHit(attacker); }
    IEnumerator EnemyAction5001(EnemyComponent attacker) { return PlainHit(attacker); }
    /// <summary>
    /// Like every method above it, this returns PlainHit's result directly. The random target is
    /// picked the moment the switch calls it.
    /// </summary>
    IEnumerator EnemyAction5002(EnemyComponent attacker) { return PlainHit(attacker); }
}
