using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
///     플레이어 관리 매니져
/// </summary>
public partial class PlayerManager : Singleton<PlayerManager> {
    #region 유틸리티

    /// <summary>
    ///     회복 HP 이펙트 출력
    /// </summary>
    /// <param name="healValue">회복량</param>
    public void ShowEffectRecovery(int healValue) {
        // 중앙 아래 플레이어 패널 정보가 없다면 실행안함
        if (PlayerInfo) {
            // 회복 파티클 이펙트 등록
            NLParticleManager.Instance.GenerateRecoveryUIEffect(PlayerInfo.CenterPosition);
            // 체력 회복 아이콘 보여주기
            NLParticleManager.Instance.GenerateFlyTextUI($"+{healValue:N0}", PlayerInfo.HPSliderPosition,
                HealTextColor, 35);
        }
    }

    /// <summary>
    ///     강화 이펙트 출력
    /// </summary>
    public void ShowEffectDoping() {
        // 중앙 아래 플레이어 패널 정보가 없다면 실행안함
        if (PlayerInfo) {
            // 회복 파티클 이펙트 등록
            NLParticleManager.Instance.GenerateDopingUIEffect(PlayerInfo.CenterPosition);
        }
    }

    #endregion

    #region 플레이어 정보 가져오기

    /// <summary>
    /// Returns null when no member has this number.
    /// </summary>
    public SlammerPlayer GetPlayerOfNo(int playerNo) {
        var player = players.Find(x => x.PlayerNo == playerNo);

        return player;
    }

    /// <summary>
    ///     왼쪽 캐릭터 가져오기
    /// </summary>
    public SlammerPlayer GetLeftPlayer() {
        if (players.Count == 0) {
            return null;
        }

        return players[0];
    }

    /// <summary>
    ///     왼쪽 순번으로 캐릭터 가져오기(순번대로 반복)(여러마리)
    /// </summary>
    /// <param name="count">반환 개수</param>
    public List<SlammerPlayer> GetLeftPlayers(int count) {
        var ret = new List<SlammerPlayer>();
        if (players.Count == 0) {
            return ret;
        }

        // The party order wraps around. With 3 members and a count of 5, this returns indices 0,
        // 1, 2, 0, 1.
        var loop = 0;
        for (var i = 0; i < count; i++) {
            if (loop >= players.Count) {
                loop = 0;
            }

            ret.Add(players[loop]);
            loop++;
        }

        return ret;
    }

    /// <summary>
    ///     랜덤 캐릭터 가져오기 (운나쁨)
    /// </summary>
    public SlammerPlayer GetRandomPlayer() {
        if (players.Count == 0) {
            return null;
        }

        // The upper bound of Random.Range is exclusive for ints, so every index can be picked.
        return players[Random.Range(0, players.Count)];
    }

    /// <summary>
    ///     랜덤 캐릭터 가져오기 (운나쁨) (여러마리)
    /// </summary>
    /// <param name="count">반환 개수</param>
    public List<SlammerPlayer> GetRandomPlayers(int count) {
        var ret = new List<SlammerPlayer>();
        if (players.Count == 0) {
            return ret;
        }

        // The same member can be picked more than once.
        for (var i = 0; i < count; i++) {
            ret.Add(players[Random.Range(0, players.Count)]);
        }

        return ret;
    }

    /// <summary>
    ///     행동 가능한 랜덤 캐릭터 가져오기 (마비 상태면 제외) (무시할 캐릭번호 있을 수 있음)
    /// </summary>
    public SlammerPlayer GetRandomActivePlayer(int ignorePlayerNo) {
        // Returns null when every member is paralysed or the only member left is the ignored one.
        var activePlayers = players.FindAll(x => x.PlayerNo != ignorePlayerNo && !x.IsParalysis);
        if (activePlayers.Count == 0) {
            // 행동 가능 캐릭이 없음
            return null;
        }

        return activePlayers[Random.Range(0, activePlayers.Count)];
    }

    /// <summary>
    ///     HP가 가장 높은 캐릭터 가져오기
    /// </summary>
    public SlammerPlayer GetHighestHpPlayer() {
        SlammerPlayer with = null;
        var hp = int.MinValue;

        // The strict comparison keeps the first member in list order on a tie. An empty party
        // returns null.
        foreach (var player in players) {
            if (hp < player.PlayerHP) {
                hp = player.PlayerHP;
                with = player;
            }
        }

        return with;
    }

    /// <summary>
    ///     ATK가 가장 높은 캐릭터 가져오기
    /// </summary>
    public SlammerPlayer GetHighestAttackPlayer() {
        SlammerPlayer with = null;
        var attack = int.MinValue;

        foreach (var player in players) {
            if (attack < player.PlayerAttack) {
                attack = player.PlayerAttack;
                with = player;
            }
        }

        return with;
    }

    /// <summary>
    ///     HEAL가 가장 높은 캐릭터 가져오기
    /// </summary>
    public SlammerPlayer GetHighestHealPlayer() {
        SlammerPlayer with = null;
        var heal = int.MinValue;

        foreach (var player in players) {
            if (heal < player.PlayerHeal) {
                heal = player.PlayerHeal;
                with = player;
            }
        }

        return with;
    }

    /// <summary>
    ///     속성에 맞는 상성 캐릭터 가져오기
    /// </summary>
    /// <param name="attribute">속성</param>
    public SlammerPlayer GetPlayerOfAttribute(int attribute) {
        // 속성 검색
        var ret = players.Find(x => x.PlayerAttribute == attribute);

        return ret;
    }

    /// <summary>
    ///     속성에 맞는 상성 캐릭터 가져오기(여러마리)
    /// </summary>
    /// <param name="attribute">속성</param>
    public List<SlammerPlayer> GetPlayersOfAttribute(int attribute) {
        // 속성 검색
        var ret = players.FindAll(x => x.PlayerAttribute == attribute);

        return ret;
    }

    /// <summary>
    ///     상대 속성에 상성되는 캐릭터 가져오기(천적)
    /// </summary>
    /// <param name="attribute">속성</param>
    public SlammerPlayer GetWeakPlayer(int attribute) {
        // 속성 검색
        var ret = players.Find(x => x.PlayerWeakAttribute == attribute);

        return ret;
    }

    /// <summary>
    ///     상대 속성에 상성되는 캐릭터 가져오기(천적)(여러마리)
    /// </summary>
    /// <param name="attribute">속성</param>
    public List<SlammerPlayer> GetWeakPlayers(int attribute) {
        // 속성 검색
        var ret = players.FindAll(x => x.PlayerWeakAttribute == attribute);

        return ret;
    }

    /// <summary>
    ///     타입 상성 캐릭터 가져오기
    /// </summary>
    /// <param name="attribute">속성</param>
    public SlammerPlayer GetStrongPlayer(int attribute) {
        // 속성 검색
        var ret = players.Find(x => x.PlayerStrongAttribute == attribute);

        return ret;
    }

    /// <summary>
    ///     타입 상성 캐릭터 가져오기(여러마리)
    /// </summary>
    /// <param name="attribute">속성</param>
    public List<SlammerPlayer> GetStrongPlayers(int attribute) {
        // 속성 검색
        var ret = players.FindAll(x => x.PlayerStrongAttribute == attribute);

        return ret;
    }

    /// <summary>
    ///     타입에 매칭되는 캐릭터 찾기
    /// </summary>
    /// <param name="typeCodes">타입코드</param>
    public SlammerPlayer GetTypePlayer(List<int> typeCodes) {
        if (typeCodes == null) {
            return null;
        }

        // 타입 검색
        var ret = players.Find(x => typeCodes.Contains(x.UnitTypeCode));

        return ret;
    }

    /// <summary>
    ///     타입에 매칭되는 캐릭터 찾기(여러마리)
    /// </summary>
    /// <param name="typeCodes">타입코드</param>
    public List<SlammerPlayer> GetTypePlayers(List<int> typeCodes) {
        // A null code list returns null rather than an empty list.
        if (typeCodes == null) {
            return null;
        }

        // 타입 검색
        var ret = players.FindAll(x => typeCodes.Contains(x.UnitTypeCode));


        return ret;
    }

    /// <summary>
    ///     참전 중인 모든 캐릭터 가져오기
    /// </summary>
    public List<SlammerPlayer> GetAllPlayers() {
        // A copy is returned, so callers can change it without altering the party.
        return new List<SlammerPlayer>(players);
    }

    #endregion

    #region 게터

    public bool IsProcessing {
        get { return isProcessing; }
    }

    #endregion

    #region 코루틴 프로세스

    /// <summary>
    ///     캐릭터 공격 게이지 증가
    /// </summary>
    /// <param name="player">캐릭터</param>
    /// <param name="count">증가 게이지수</param>
    protected IEnumerator AttackGaugeCountUp(SlammerPlayer player, int count) {
        // Nothing is added for a null player, a count of zero or less, or a paralysed player.
        if (player == null || count <= 0) {
            yield break;
        }

        if (player.IsParalysis) {
            // 마비 상태로 인한 증가 불가
            yield break;
        }

        // 루프 공격 자체를 등록
        for (var i = 0; i < count; i++) {
            // Points are added one per frame. Each action's sequence number is the list count at
            // the time it is added, so actions keep their registration order.
            gaugeActionList.Add(new PointGaugeAction(player, PointGaugeActionTypes.NormalAttack, 1,
                1, gaugeActionList.Count));

            // 공격력 게이지 더해주기 연출
            AddGaugePointToView(player.PlayerNo, 1);

            // 한프레임 쉬기
            yield return new WaitForEndOfFrame();
        }

        // 증가 텍스트 이펙트
        NLParticleManager.Instance.GenerateFlyTextUI($"+{count:N0}", player.DamagePosition,
            HealTextColor, 35);
    }

    /// <summary>
    ///     캐릭터 공격 게이지 증가
    /// </summary>
    protected IEnumerator AttackGaugeCountUp() {
        var isAdd = false;
        foreach (var player in players) {
            if (player.IsParalysis) {
                continue;
            }

            // The number of extra gauge points comes from this member's buff list.
            var addGaugeCount = Singleton<BattleBridgeManager>.Instance.GetAttackGaugeUpValue(player.BuffList);
            if (addGaugeCount > 0) {
                isAdd = true;
                for (var i = 0; i < addGaugeCount; i++) {
                    gaugeActionList.Add(new PointGaugeAction(player, PointGaugeActionTypes.NormalAttack, 1,
                        1, gaugeActionList.Count));

                    AddGaugePointToView(player.PlayerNo, 1);
                    yield return new WaitForEndOfFrame();
                }

                NLParticleManager.Instance.GenerateFlyTextUI($"+{addGaugeCount:N0}", player.DamagePosition,
                    HealTextColor, 35);
            }
        }

        // The pause is taken only when some member actually gained points.
        if (isAdd) {
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    ///     캐릭터 공격배율 랜덤배치
    /// </summary>
    protected IEnumerator AddAttackGaugeRandomMember() {
        var isAdd = false;

        // Each member's point value is read once at the start and used unchanged for the whole
        // loop.
        var point1 = player1Point;
        var point2 = player2Point;
        var point3 = player3Point;
        var point4 = player4Point;

        foreach (var player in players) {
            if (player.IsParalysis) {
                continue;
            }

            var addTargetAttackGauge = player.IsAddAttackGauge();
            if (addTargetAttackGauge == false) {
                // 다른 캐릭터에게 배율 추가해주면 안됌
                continue;
            }

            // 랜덤 타겟의 게이지 배율 더해주기
            var addGaugeCount = 0;

            // A random active teammate other than this member is chosen, and that teammate's point
            // value is added to this member's gauge. A null teammate or a number outside 1 to 4
            // adds nothing.
            var memberPlayer = GetRandomActivePlayer(player.PlayerNo);
            if (memberPlayer != null) {
                switch (memberPlayer.PlayerNo) {
                    case 1:
                        addGaugeCount = point1;
                        break;
                    case 2:
                        addGaugeCount = point2;
                        break;
                    case 3:
                        addGaugeCount = point3;
                        break;
                    case 4:
                        addGaugeCount = point4;
                        break;
                }
            }

            if (addGaugeCount > 0) {
                isAdd = true;
                for (var i = 0; i < addGaugeCount; i++) {
                    gaugeActionList.Add(new PointGaugeAction(player, PointGaugeActionTypes.NormalAttack, 1,
                        1, gaugeActionList.Count));

                    AddGaugePointToView(player.PlayerNo, 1);
                    yield return new WaitForEndOfFrame();
                }
            }

            NLParticleManager.Instance.GenerateFlyTextUI($"+{addGaugeCount:N0}", player.DamagePosition,
                HealTextColor, 35);
        }

        if (isAdd) {
            yield return new WaitForSeconds(0.2f);
        }
    }

    #endregion

    #region 반전 보너스

    /// <summary>
    ///     런 보너스 추가
    /// </summary>
    /// <param name="playerNo">강화 유저</param>
    /// <param name="reverseList">반전 루프 데이터</param>
    /// <param name="pos">좌표</param>
    public void GrantReverseBonus(int playerNo, List<CoinSlammerTypes> reverseList, Vector3 pos) {
        if (reverseList == null) {
            return;
        }

        // Fever points are granted for every chain, including short ones, at 5 per reversed coin;
        // a chain of 4 gives 20.
        Singleton<BattleBridgeManager>.Instance.AddFeverPoint(reverseList.Count * 5);

        // Chains shorter than 3 get no bonus attack. ReverseBonus also checks ReverseBonusCount,
        // so both limits must pass.
        if (reverseList.Count < 3) {
            // 보너스 강화 안됨
            return;
        }

        StartCoroutine(ReverseBonus(playerNo, reverseList, pos));
    }

    /// <summary>
    ///     버프 보너스
    /// </summary>
    /// <param name="playerNo">강화 유저</param>
    /// <param name="reverseList">반전 루프 데이터</param>
    /// <param name="pos">좌표</param>
    private IEnumerator ReverseBonus(int playerNo, List<CoinSlammerTypes> reverseList, Vector3 pos) {
        if (reverseList == null || reverseList.Count < Singleton<CoinSlammerManager>.Instance.ReverseBonusCount) {
            yield break;
        }

        var player = GetPlayerOfNo(playerNo);
        if (player == null) {
            yield break;
        }

        // IsProcessing stays true from here until the bonus attack is registered. The early exits
        // above never set it.
        isProcessing = true;

        yield return new WaitForSeconds(1f);

        var reverseCount = reverseList.Count;

        var bonusList = new List<int>();

        // Each of the four attributes is counted separately. Every attribute that reaches
        // BonusChainCount starts its own chain bonus.
        var genbuCount = reverseList.Count(x => x == CoinSlammerTypes.AttributeNormalGenbu);
        if (genbuCount >= Singleton<CoinSlammerManager>.Instance.BonusChainCount) {
            bonusList.Add(genbuCount);
        }

        var byakkoCount = reverseList.Count(x => x == CoinSlammerTypes.AttributeNormalByakko);
        if (byakkoCount >= Singleton<CoinSlammerManager>.Instance.BonusChainCount) {
            bonusList.Add(byakkoCount);
        }

        var seiryuCount = reverseList.Count(x => x == CoinSlammerTypes.AttributeNormalSeiryu);
        if (seiryuCount >= Singleton<CoinSlammerManager>.Instance.BonusChainCount) {
            bonusList.Add(seiryuCount);
        }

        var suzakuCount = reverseList.Count(x => x == CoinSlammerTypes.AttributeNormalSuzaku);
        if (suzakuCount >= Singleton<CoinSlammerManager>.Instance.BonusChainCount) {
            bonusList.Add(suzakuCount);
        }

        // The chain bonus coroutines are started without waiting for them to finish.
        if (bonusList.Count > 0) {
            foreach (var chainCount in bonusList) {
                // 체인 보너스 배율 추가하기
                StartCoroutine(Singleton<CoinSlammerManager>.Instance.AddChainBonusSlammer(player.PlayerAttribute,
                    chainCount));
            }
        }

        // 한프레임 싱크
        yield return new WaitForEndOfFrame();

        // Waiting for the orb effect to finish means the bonus attack is queued only after the orb
        // reaches the player.
        var waitTime =
            NLParticleManager.Instance.GenerateOrbEffect(pos, player.OrbTargetPosition, playerNo, 1, -1);
        if (waitTime > 0) {
            yield return new WaitForSeconds(waitTime);
        }

        // 보너스 공격 등록
        gaugeActionList.Add(new PointGaugeAction(player, PointGaugeActionTypes.BonusAttack, 1,
            reverseCount, gaugeActionList.Count));

        isProcessing = false;
    }

    #endregion

    #region 공통 데미지 계산식

    AttackDamageInfo CalculationDamage(int baseDamage, SlammerPlayer attacker, EnemyComponent targetEnemy,
        bool counterAttack = false) {
        return CalculationDamage(baseDamage, attacker.PlayerAttribute, attacker, targetEnemy, counterAttack);
    }

    /// <summary>
    /// The ratio is applied before any matchup or buff. For example, base 200 with ratio 1.5 enters
    /// the calculation as 300.
    /// </summary>
    AttackDamageInfo CalculationDamage(int baseDamage, float attackRatio, int attackAttribute, SlammerPlayer attacker,
        EnemyComponent targetEnemy, bool counterAttack = false) {
        return CalculationDamage(baseDamage * attackRatio, attackAttribute, attacker, targetEnemy, counterAttack);
    }

    /// <summary>
    /// Damage is applied in a fixed order: type matchup, then the attacker's overall attack buffs,
    /// then its attribute attack buffs, then the enemy's attribute defence buffs, and finally the
    /// enemy's damage reduction multiplier. Each step scales the result of the one before. For
    /// example, base 100 against a weak attribute gives 150, and an attack buff value of 0.2 then
    /// makes it 180.
    /// </summary>
    AttackDamageInfo CalculationDamage(double baseDamage, int attackAttribute, SlammerPlayer attacker,
        EnemyComponent targetEnemy, bool counterAttack = false) {
        // Returns null when the attacker or target is missing, so callers must check the result
        // before using it.
        if (attacker == null || targetEnemy == null) {
            return null;
        }

        // This starts at 1, so a failed calculation still returns a 1-damage hit.
        var totalDamage = 1;
        var damageAttribute = DamageAttributeTypes.Normal;
        var isCritical = false;

        try {
            var tempDamage = baseDamage;

            // 상성 계산1
            if (targetEnemy.WeakAttribute == attackAttribute) {
                tempDamage *= 1.5;
                damageAttribute = DamageAttributeTypes.Weak;
            } else if (targetEnemy.StrongAttribute == attackAttribute) {
                tempDamage *= 0.7f;
                damageAttribute = DamageAttributeTypes.Strong;
            }

            // 전체 공격력 계산(버프/디버프) (70%)
            // 캐릭터 버프 추가 가능
            tempDamage += tempDamage *
                          Singleton<BattleBridgeManager>.Instance.GetAttackBuffValue(attacker.BuffList, attacker.DeBuffList);

            // 상성 공격력 계산(버프/디버프) 캐릭터만 (70%)
            tempDamage += tempDamage * Singleton<BattleBridgeManager>.Instance.GetAttackAttributeBuffValue(attackAttribute,
                attacker.BuffList, attacker.DeBuffList);

            // 상성 방어력 계산(버프/디버프) 몬스터만 (70%)
            tempDamage -= tempDamage *
                          Singleton<BattleBridgeManager>.Instance.GetDefenceAttributeBuffValue(
                              attackAttribute, targetEnemy.BuffList, targetEnemy.DeBuffList);

            // 전체 피감소 계산(버프/디버프) 몬스터만 (70%)
            tempDamage *= Singleton<BattleBridgeManager>.Instance.GetDamageReduceValue(targetEnemy.BuffList);

            // The cast truncates toward zero, so 179.9 becomes 179.
            totalDamage = (int) tempDamage;

            // Every hit deals at least 1, even when buffs and reduction push the value to zero or
            // below.
            if (totalDamage <= 0) {
                totalDamage = 1;
            }
        } catch (System.Exception e) {
            NLDebug.Log(e.Message);
            totalDamage = 1;
        }

        return new AttackDamageInfo(totalDamage, attackAttribute, damageAttribute, isCritical, counterAttack);
    }

    #endregion

    #region 리버스 연타 공격

    /// <summary>
    ///     리버스 연타 공격 시작
    /// </summary>
    public IEnumerator RapidFire() {
        if (IsActive == false) {
            yield break;
        }

        MainPlayerIcon.Reset();
        Sub1PlayerIcon.Reset();
        Sub2PlayerIcon.Reset();
        HelperPlayerIcon.Reset();

        if (TotalDamageText) {
            TotalDamageText.text = string.Empty;
        }

        // 캐릭터별 포인트를 등록한다
        yield return StartCoroutine(AttackGaugeCountUp());

        // 타겟 멤버 포인트를 등록한다
        yield return StartCoroutine(AddAttackGaugeRandomMember());

        // The attack voice and its 0.5 second delay play only when there is something to attack
        // with.
        if (gaugeActionList.Count > 0) {
            // 공격 보이스 출력
            VoiceAttack();

            // 공격보이스 후 0.5초 딜레이
            yield return new WaitForSeconds(0.5f);
        }

        // 포인트에 맞춰서 병렬공격을 실행한다
        yield return StartCoroutine(GaugePointParallelAttack());

        // The list is cleared so the next call starts with no leftover gauge actions.
        gaugeActionList.Clear();

        // 적 게이지 카운트가 있을 경우
        if (Singleton<EnemyManager>.Instance.FinishDamage()) {
            // 게이지 카운트가 완료될때까지 딜레이를준다
            yield return new WaitForSeconds(0.75f);
        }
    }

    /// <summary>
    ///     포인트 게이지 병렬 반복 공격
    /// </summary>
    private IEnumerator GaugePointParallelAttack() {
        // 공격 이펙트
        GameObject player1AttackEffect = null;
        GameObject player2AttackEffect = null;
        GameObject player3AttackEffect = null;
        GameObject player4AttackEffect = null;

        EnemyComponent enemy = null;
        PointGaugeAction gaugeAction = null;

        // Actions are split by attacker number 1 to 4. An action whose attacker has any other
        // number never plays.
        var player1PointList = gaugeActionList.Where(x => x.Attacker.PlayerNo == 1).ToList();
        var player2PointList = gaugeActionList.Where(x => x.Attacker.PlayerNo == 2).ToList();
        var player3PointList = gaugeActionList.Where(x => x.Attacker.PlayerNo == 3).ToList();
        var player4PointList = gaugeActionList.Where(x => x.Attacker.PlayerNo == 4).ToList();

        var isPlayer1Attack = player1PointList.Count > 0;
        var isPlayer2Attack = player2PointList.Count > 0;
        var isPlayer3Attack = player3PointList.Count > 0;
        var isPlayer4Attack = player4PointList.Count > 0;

        SlammerPlayer attacker1 = null;
        SlammerPlayer attacker2 = null;
        SlammerPlayer attacker3 = null;
        SlammerPlayer attacker4 = null;

        var player1BaseAttack = 0;
        var player2BaseAttack = 0;
        var player3BaseAttack = 0;
        var player4BaseAttack = 0;

        var player1BaseDamage = 0;
        var player2BaseDamage = 0;
        var player3BaseDamage = 0;
        var player4BaseDamage = 0;

        var isBonusAttack = false;
        var totalDamage = 0;

        if (isPlayer1Attack) {
            // Sorting by attack sequence makes each member strike in the order the gauge points
            // were registered.
            player1PointList.Sort(PointGaugeAction.CompareByAttackSequence);
            attacker1 = GetPlayerOfNo(1);
            if (attacker1 != null) {
                // Integer division halves the attack, so a PlayerAttack of 75 gives a base of 37.
                player1BaseAttack = attacker1.PlayerAttack / 2;
                player1BaseDamage = CalculationBaseDamage(player1BaseAttack, player1PointList);
            } else {
                // If no party member has this number, the whole slot is skipped for every round.
                isPlayer1Attack = false;
            }
        }

        if (isPlayer2Attack) {
            player2PointList.Sort(PointGaugeAction.CompareByAttackSequence);
            attacker2 = GetPlayerOfNo(2);
            if (attacker2 != null) {
                player2BaseAttack = attacker2.PlayerAttack / 2;
                player2BaseDamage = CalculationBaseDamage(player2BaseAttack, player2PointList);
            } else {
                isPlayer2Attack = false;
            }
        }

        if (isPlayer3Attack) {
            player3PointList.Sort(PointGaugeAction.CompareByAttackSequence);
            attacker3 = GetPlayerOfNo(3);
            if (attacker3 != null) {
                player3BaseAttack = attacker3.PlayerAttack / 2;
                player3BaseDamage = CalculationBaseDamage(player3BaseAttack, player3PointList);
            } else {
                isPlayer3Attack = false;
            }
        }

        if (isPlayer4Attack) {
            player4PointList.Sort(PointGaugeAction.CompareByAttackSequence);
            attacker4 = GetPlayerOfNo(4);
            if (attacker4 != null) {
                player4BaseAttack = attacker4.PlayerAttack / 2;
                player4BaseDamage = CalculationBaseDamage(player4BaseAttack, player4PointList);
            } else {
                isPlayer4Attack = false;
            }
        }

        // 가장 큰 값 고르기
        var loopCount = player1PointList.Count;
        loopCount = Mathf.Max(loopCount, player2PointList.Count);
        loopCount = Mathf.Max(loopCount, player3PointList.Count);
        loopCount = Mathf.Max(loopCount, player4PointList.Count);

        for (var i = 0; i < loopCount; i++) {
            isBonusAttack = false;
            if (isPlayer1Attack) {
                if (player1PointList.Count > i) {
                    // The member moves into attack position only on its first hit.
                    if (i == 0) {
                        attacker1.OffensivePosition();
                    }

                    // The target is picked again on every hit from the attacker's attribute. It
                    // may be null, in which case the effect uses the enemy group's centre.
                    enemy = Singleton<EnemyManager>.Instance.GetSingleTarget(attacker1.PlayerAttribute);

                    gaugeAction = player1PointList[i];
                    if (gaugeAction.ActionType == PointGaugeActionTypes.NormalAttack) {
                        // One effect is created per member and reused for all of that member's
                        // normal hits.
                        if (player1AttackEffect == null) {
                            // 공격 이펙트 재생
                            player1AttackEffect = NLParticleManager.Instance.GenerateAttributeAttackEffect1(
                                attacker1.PlayerAttribute,
                                enemy == null ? Singleton<EnemyManager>.Instance.CenterPosition : enemy.CenterPosition);
                        }
                    } else {
                        // A bonus hit waits 0.1 seconds before landing and makes this round use
                        // the stronger camera shake.
                        isBonusAttack = true;
                        yield return new WaitForSeconds(0.1f);
                    }

                    totalDamage += PointAttack(attacker1, enemy, gaugeAction, player1BaseAttack, player1BaseDamage,
                        player1PointList.Count, player1AttackEffect);
                } else {
                    // This branch runs once, on the first round after the member's list is used
                    // up. Clearing the flag stops it from repeating the retreat and effect
                    // cleanup.
                    isPlayer1Attack = false;

                    attacker1.DeffensivePosition();

                    if (player1AttackEffect) {
                        Destroy(player1AttackEffect);
                        player1AttackEffect = null;
                    }
                }
            }

            if (isPlayer2Attack) {
                if (player2PointList.Count > i) {
                    if (i == 0) {
                        attacker2.OffensivePosition();
                    }

                    enemy = Singleton<EnemyManager>.Instance.GetSingleTarget(attacker2.PlayerAttribute);

                    gaugeAction = player2PointList[i];
                    if (gaugeAction.ActionType == PointGaugeActionTypes.NormalAttack) {
                        if (player2AttackEffect == null) {
                            // 공격 이펙트 재생
                            player2AttackEffect = NLParticleManager.Instance.GenerateAttributeAttackEffect1(
                                attacker2.PlayerAttribute,
                                enemy == null ? Singleton<EnemyManager>.Instance.CenterPosition : enemy.CenterPosition);
                        }
                    } else {
                        isBonusAttack = true;
                        yield return new WaitForSeconds(0.1f);
                    }

                    totalDamage += PointAttack(attacker2, enemy, gaugeAction, player2BaseAttack, player2BaseDamage,
                        player2PointList.Count, player2AttackEffect);
                } else {
                    isPlayer2Attack = false;

                    attacker2.DeffensivePosition();

                    if (player2AttackEffect) {
                        Destroy(player2AttackEffect);
                        player2AttackEffect = null;
                    }
                }
            }

            if (isPlayer3Attack) {
                if (player3PointList.Count > i) {
                    if (i == 0) {
                        attacker3.OffensivePosition();
                    }

                    enemy = Singleton<EnemyManager>.Instance.GetSingleTarget(attacker3.PlayerAttribute);

                    gaugeAction = player3PointList[i];
                    if (gaugeAction.ActionType == PointGaugeActionTypes.NormalAttack) {
                        if (player3AttackEffect == null) {
                            // 공격 이펙트 재생
                            player3AttackEffect = NLParticleManager.Instance.GenerateAttributeAttackEffect1(
                                attacker3.PlayerAttribute,
                                enemy == null ? Singleton<EnemyManager>.Instance.CenterPosition : enemy.CenterPosition);
                        }
                    } else {
                        isBonusAttack = true;
                        yield return new WaitForSeconds(0.1f);
                    }

                    totalDamage += PointAttack(attacker3, enemy, gaugeAction, player3BaseAttack, player3BaseDamage,
                        player3PointList.Count, player3AttackEffect);
                } else {
                    isPlayer3Attack = false;

                    attacker3.DeffensivePosition();

                    if (player3AttackEffect) {
                        Destroy(player3AttackEffect);
                        player3AttackEffect = null;
                    }
                }
            }

            if (isPlayer4Attack) {
                if (player4PointList.Count > i) {
                    if (i == 0) {
                        attacker4.OffensivePosition();
                    }

                    enemy = Singleton<EnemyManager>.Instance.GetSingleTarget(attacker4.PlayerAttribute);

                    gaugeAction = player4PointList[i];
                    if (gaugeAction.ActionType == PointGaugeActionTypes.NormalAttack) {
                        if (player4AttackEffect == null) {
                            // 공격 이펙트 재생
                            player4AttackEffect = NLParticleManager.Instance.GenerateAttributeAttackEffect1(
                                attacker4.PlayerAttribute,
                                enemy == null ? Singleton<EnemyManager>.Instance.CenterPosition : enemy.CenterPosition);
                        }
                    } else {
                        isBonusAttack = true;
                        yield return new WaitForSeconds(0.1f);
                    }

                    totalDamage += PointAttack(attacker4, enemy, gaugeAction, player4BaseAttack, player4BaseDamage,
                        player4PointList.Count, player4AttackEffect);
                } else {
                    isPlayer4Attack = false;

                    attacker4.DeffensivePosition();

                    if (player4AttackEffect) {
                        Destroy(player4AttackEffect);
                        player4AttackEffect = null;
                    }
                }
            }

            // The shake is triggered once per round, using the stronger values if any member made
            // a bonus hit in that round.
            if (isBonusAttack) {
                // 카메라 흔들기
                Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.15f, 0.05f);
            } else {
                // 카메라 흔들기
                Singleton<BattleBridgeManager>.Instance.ShakeCamera(0f, 0.03f, 0.03f);
            }

            yield return new WaitForSeconds(0.1f);
        }

        // The shake is reset only when at least one round ran.
        if (loopCount > 0) {
            // 카메라 흔들기 정지
            Singleton<BattleBridgeManager>.Instance.ResetShakeCamera();
        }

        // Every member that was found goes back to its resting position, including those whose
        // list lasted to the final round and so never reached the per-member cleanup.
        if (attacker1 != null) {
            // 캐릭터 이미지 원위치
            attacker1.DeffensivePosition();
        }

        if (attacker2 != null) {
            // 캐릭터 이미지 원위치
            attacker2.DeffensivePosition();
        }

        if (attacker3 != null) {
            // 캐릭터 이미지 원위치
            attacker3.DeffensivePosition();
        }

        if (attacker4 != null) {
            // 캐릭터 이미지 원위치
            attacker4.DeffensivePosition();
        }

        // Effects of members still attacking in the final round are destroyed here.
        if (player1AttackEffect) {
            Destroy(player1AttackEffect);
        }

        if (player2AttackEffect) {
            Destroy(player2AttackEffect);
        }

        if (player3AttackEffect) {
            Destroy(player3AttackEffect);
        }

        if (player4AttackEffect) {
            Destroy(player4AttackEffect);
        }

        // 0.2초 쉬기
        yield return new WaitForSeconds(0.2f);

        if (totalDamage > 0 && TotalDamageRectTransform && TotalDamageText) {
            // Any running total-damage display is stopped first so two displays never animate at
            // once.
            if (totalDamageCoroutine != null) {
                StopCoroutine(totalDamageCoroutine);
                totalDamageCoroutine = null;
            }

            // The panel is reset to x 0 and hidden before the display coroutine starts.
            TotalDamageRectTransform.SetAnchoredPositionX(0);
            TotalDamageRectTransform.gameObject.SetActive(false);
            totalDamageCoroutine = StartCoroutine(DisplayTotalDamage(totalDamage));
        }
    }

    #endregion

    // ======================================================================================
    // コア部分 (Core part: added for the .NET build. The fields, the party set-up, the shared
    // HP pool and the turn API that the other parts, BattleManager, TutorialManager,
    // BattleController, SlammerComponent and SlotSystem call.)
    // ======================================================================================

    #region コア: シーンの参照

    // Party numbers: 1 main, 2 sub 1, 3 sub 2, 4 helper (the same mapping as AddGaugePointToView).
    public BattlePlayerIcon MainPlayerIcon;
    public BattlePlayerIcon Sub1PlayerIcon;
    public BattlePlayerIcon Sub2PlayerIcon;
    public BattlePlayerIcon HelperPlayerIcon;

    // 中央下のプレイヤー情報 (HP, turn, stage, fever gauge, slot lamps)
    public BattlePlayerInfo PlayerInfo;

    // スキルカットイン
    public BattleSkillCutInController SkillCutInController;

    // 総ダメージ表示
    public UnityEngine.UI.Text TotalDamageText;
    public RectTransform TotalDamageRectTransform;

    // 回復テキストの色
    public Color HealTextColor = new Color(0.4f, 1f, 0.4f, 1f);

    // スロット
    [SerializeField]
    private SlotSystem slotSystem;

    // Where a member's slammer waits while it is not being fired: kinematic and hidden, below the
    // board, so it never stands in the way of the coins or of the board's queries.
    [SerializeField]
    private Vector3 playerWaitPosition = new Vector3(0f, -10f, 0f);

    #endregion

    #region コア: 状態

    // 参戦中のキャラクター (party order: 1, 2, 3, 4)
    private List<SlammerPlayer> players = new List<SlammerPlayer>();

    // 反転したコインから貯まった攻撃ポイント
    private List<PointGaugeAction> gaugeActionList = new List<PointGaugeAction>();

    // 表示中のゲージポイント
    private int player1Point;
    private int player2Point;
    private int player3Point;
    private int player4Point;

    private Coroutine totalDamageCoroutine;

    private bool isActive;
    private bool isProcessing;

    // スロット効果 (reset at the end of the turn)
    private bool isStrengthenTap;
    private bool hasAtkPowerUpSlotEffect;
    private bool hasHealPowerUpSlotEffect;
    private bool hasDefencePowerUpSlotEffect;

    // パーティ共有HP: the members' HP summed into one pool.
    private int playerTotalHp;
    private int currentHp;

    // HPドーピング: extra maximum HP (its correction value) for a number of turns.
    private readonly List<HpDoping> hpDopingList = new List<HpDoping>();

    // 予約行動 (reserved actions that run when their turn count runs out)
    private readonly List<ReserveAction> reserveActionList = new List<ReserveAction>();

    private int maxFeverPoint;

    // Voices of start, win, lose and attack use the first member's type (0 without one).
    private int mainVoiceType;

    private BattleController battleController;

    #endregion

    #region コア: ゲッター

    public bool IsActive {
        get { return isActive; }
    }

    /// <summary>
    /// The party is down when the shared HP reaches 0.
    /// </summary>
    public bool IsDead {
        get { return isActive && currentHp <= 0; }
    }

    /// <summary>
    /// Skills are stopped while the party is down.
    /// </summary>
    public bool IsSkillStop {
        get { return IsDead; }
    }

    /// <summary>
    /// The party's base HP (the members' HP summed), without doping.
    /// </summary>
    public int PlayerTotalHp {
        get { return playerTotalHp; }
    }

    public int CurrentHp {
        get { return currentHp; }
    }

    /// <summary>
    /// The base HP plus every doping still in effect.
    /// </summary>
    public int MaxHp {
        get { return playerTotalHp + TotalDopingHp; }
    }

    private int TotalDopingHp {
        get { return (int)hpDopingList.Sum(x => x.CorrectionValue); }
    }

    public bool IsStrengthenTap {
        get { return isStrengthenTap; }
    }

    public bool HasAtkPowerUpSlotEffect {
        get { return hasAtkPowerUpSlotEffect; }
    }

    public bool HasHealPowerUpSlotEffect {
        get { return hasHealPowerUpSlotEffect; }
    }

    public bool HasDefencePowerUpSlotEffect {
        get { return hasDefencePowerUpSlotEffect; }
    }

    // The scene's controller; the tutorial scene drives the shots itself and may have none.
    private BattleController Controller {
        get {
            if (battleController == null) {
                battleController = FindObjectOfType<BattleController>();
            }

            return battleController;
        }
    }

    /// <summary>
    /// True while the controller waits for the first shot of the turn.
    /// </summary>
    public bool BeforeAttack {
        get { return Controller != null && Controller.BeforeAttack; }
    }

    /// <summary>
    /// True while the controller takes taps.
    /// </summary>
    public bool IsControllerActive {
        get { return Controller != null && Controller.IsActive; }
    }

    /// <summary>
    /// The slammers of every member.
    /// </summary>
    public List<SlammerComponent> GetAllPlayerSlammer() {
        return players.Where(x => x != null && x.Slammer != null).Select(x => x.Slammer).ToList();
    }

    private BattlePlayerIcon GetPlayerIcon(int playerNo) {
        switch (playerNo) {
            case 1:
                return MainPlayerIcon;
            case 2:
                return Sub1PlayerIcon;
            case 3:
                return Sub2PlayerIcon;
            case 4:
                return HelperPlayerIcon;
        }

        return null;
    }

    #endregion

    #region コア: 初期化

    /// <summary>
    ///     プレイヤー生成
    /// Builds the party: one SlammerPlayer per unit (numbers 1 to 3 for the deck, 4 for the
    /// helper; a missing unit leaves its number empty and its icon hidden), the shared HP pool and
    /// the player panel. IsActive tells the caller whether it worked.
    /// </summary>
    public IEnumerator SetupPlayers(UnitCoreData unit1, UnitCoreData unit2, UnitCoreData unit3, UnitCoreData helper,
        int speedClearCount, int maxFeverGaugePoint) {
        isActive = false;
        isProcessing = false;

        foreach (var oldPlayer in players) {
            if (oldPlayer) {
                Destroy(oldPlayer.gameObject);
            }
        }

        players.Clear();
        gaugeActionList.Clear();
        reserveActionList.Clear();
        hpDopingList.Clear();
        CleanSlotEffectTurnEnd();

        maxFeverPoint = maxFeverGaugePoint;
        mainVoiceType = unit1 != null ? unit1.UnitCharacter.TypeParam.type_id : 0;

        var units = new[] {unit1, unit2, unit3, helper};
        for (var i = 0; i < units.Length; i++) {
            var playerNo = i + 1;
            var icon = GetPlayerIcon(playerNo);
            if (units[i] == null) {
                if (icon) {
                    icon.Hide();
                }

                continue;
            }

            var playerObject = new GameObject("Player" + playerNo);
            playerObject.transform.SetParent(transform, false);
            var player = playerObject.AddComponent<SlammerPlayer>();
            yield return StartCoroutine(player.Init(units[i], playerNo, playerWaitPosition, icon));
            if (!player.GeneratCompleted) {
                // 生成失敗
                Destroy(playerObject);
                if (icon) {
                    icon.Hide();
                }

                continue;
            }

            // Every member's damage and heal go to the shared HP pool.
            player.damageHandler += Damage;
            player.healHandler += PlayerHealHandler;
            player.healRatioHandler += Heal;

            if (icon) {
                icon.SetPlayer(Singleton<DataManager>.Instance.GetBattleDeckImage(playerNo), player.SkillTurnCount,
                    playerNo, player.PlayerAttribute);
            }

            // 待機位置へ
            player.ReadyAttack(playerWaitPosition);
            players.Add(player);
        }

        playerTotalHp = players.Sum(x => x.PlayerHP);
        currentHp = playerTotalHp;

        if (PlayerInfo) {
            PlayerInfo.Init(playerTotalHp, speedClearCount, maxFeverGaugePoint);
        }

        ResetGaugePoint();

        // The slot is shown only while it spins (StartSlot).
        if (slotSystem) {
            slotSystem.gameObject.SetActive(false);
        }

        isActive = players.Count > 0 && playerTotalHp > 0;
    }

    #endregion

    #region コア: ターン

    /// <summary>
    ///     攻撃準備 (start of the player turn)
    /// Every member may shoot once again: its slammer goes back to the waiting position. A
    /// paralysed member loses this turn's shot. Then the controller takes the first attacker.
    /// </summary>
    public IEnumerator ReadyAttack() {
        if (!IsActive) {
            yield break;
        }

        var isParalysis = false;
        foreach (var player in players) {
            var icon = GetPlayerIcon(player.PlayerNo);
            player.ReadyAttack(playerWaitPosition);
            if (icon) {
                icon.Reset();
            }

            if (player.IsParalysis) {
                // 麻痺中は攻撃できない
                player.ParalysisCancelAttack();
                player.ParalysisMove();
                if (icon) {
                    icon.FinishAttack();
                }

                isParalysis = true;
            }
        }

        if (isParalysis) {
            yield return new WaitForSeconds(0.5f);
        }

        var attacker = GetAttacker();
        if (attacker != null) {
            var icon = GetPlayerIcon(attacker.PlayerNo);
            if (icon) {
                icon.ReadyAttack();
            }
        }

        if (Singleton<BattleBridgeManager>.Instance.CanSlotBet) {
            EnableSlotBetButton();
        }

        // With no attacker left the controller ends the player's attack at once.
        if (Controller != null) {
            Controller.ReadyAttack();
        }
    }

    /// <summary>
    /// The next member to shoot this turn, in party order; null when everyone has shot.
    /// </summary>
    public SlammerPlayer GetAttacker() {
        return players.Find(x => x != null && !x.IsAttacked && !x.IsParalysis);
    }

    /// <summary>
    /// This member if it can still shoot this turn, otherwise null.
    /// </summary>
    public SlammerPlayer GetAttacker(int playerNo) {
        var player = GetPlayerOfNo(playerNo);
        if (player == null || player.IsAttacked || player.IsParalysis) {
            return null;
        }

        return player;
    }

    /// <summary>
    /// True when no member can shoot any more this turn.
    /// </summary>
    public bool IsTurnEnd() {
        return GetAttacker() == null;
    }

    /// <summary>
    /// The member has shot: its icon greys out and the next attacker's icon rises.
    /// </summary>
    public void FinishAttack(int playerNo) {
        var icon = GetPlayerIcon(playerNo);
        if (icon) {
            icon.FinishAttack();
        }

        var next = GetAttacker();
        if (next != null) {
            var nextIcon = GetPlayerIcon(next.PlayerNo);
            if (nextIcon) {
                nextIcon.ReadyAttack();
            }
        }
    }

    /// <summary>
    /// Ends the turn's shots for every member (a skill finished the stage).
    /// </summary>
    public void FinishAttackAll() {
        foreach (var player in players) {
            if (!player.IsAttacked) {
                player.ParalysisCancelAttack();
            }

            var icon = GetPlayerIcon(player.PlayerNo);
            if (icon) {
                icon.FinishAttack();
            }
        }
    }

    /// <summary>
    /// The tapped member shoots next instead of the current attacker.
    /// </summary>
    public void ChangeAttacker(int fromPlayerNo, int toPlayerNo) {
        var fromIcon = GetPlayerIcon(fromPlayerNo);
        if (fromIcon) {
            fromIcon.Reset();
        }

        var toIcon = GetPlayerIcon(toPlayerNo);
        if (toIcon) {
            toIcon.ReadyAttack();
        }
    }

    /// <summary>
    /// The icon of a member who may shoot again (after a cured paralysis).
    /// </summary>
    private void ResetPlayerIcon(int playerNo) {
        var icon = GetPlayerIcon(playerNo);
        if (icon) {
            icon.Reset();
        }
    }

    /// <summary>
    /// True when every member's slammer has come to rest.
    /// </summary>
    public bool CheckSleep() {
        return players.TrueForAll(x => x == null || x.IsSleep());
    }

    /// <summary>
    ///     毒などのターンダメージ
    /// </summary>
    public IEnumerator DamageOverTurn() {
        if (!IsActive) {
            yield break;
        }

        foreach (var player in players.ToArray()) {
            if (IsDead) {
                yield break;
            }

            if (player) {
                yield return StartCoroutine(player.DamageOverTurn());
            }
        }
    }

    /// <summary>
    ///     攻撃条件のリセット
    /// </summary>
    public void ResetCondition() {
        foreach (var player in players) {
            player.ResetCondition();
        }
    }

    /// <summary>
    ///     ターン経過
    /// The members' states tick, dopings run out, the slot effects end and the reserved actions
    /// whose turn has come run.
    /// </summary>
    public void TurnElapsed(bool penalty) {
        if (!IsActive) {
            return;
        }

        foreach (var player in players) {
            player.TurnElapsed(penalty);
        }

        // ドーピング
        if (hpDopingList.RemoveAll(x => !x.TurnElapsed()) > 0) {
            if (currentHp > MaxHp) {
                currentHp = MaxHp;
            }

            UpdateHpView();
        }

        CleanSlotEffectTurnEnd();

        // 予約行動
        var dueActions = reserveActionList.FindAll(x => !x.TurnElapsed());
        reserveActionList.RemoveAll(dueActions.Contains);
        foreach (var action in dueActions) {
            RunReserveAction(action);
        }
    }

    public void AddReserveActionParalysis(ReserveActionParalysis action) {
        if (action != null) {
            reserveActionList.Add(action);
        }
    }

    public void AddReserveActionChangeCoinSlammer(ReserveActionChangeCoinSlammer action) {
        if (action != null) {
            reserveActionList.Add(action);
        }
    }

    private void RunReserveAction(ReserveAction action) {
        var paralysis = action as ReserveActionParalysis;
        if (paralysis != null && paralysis.TargetPlayers != null) {
            foreach (var target in paralysis.TargetPlayers) {
                if (target && players.Contains(target) && target.Paralysis(paralysis.Turn)) {
                    target.ParalysisMove();
                }
            }
        }

        var change = action as ReserveActionChangeCoinSlammer;
        if (change != null) {
            if (change.TargetCoinType == CoinSlammerTypes.Unknown) {
                // Any coin on the board (not already of that type) becomes the new type.
                StartCoroutine(Singleton<CoinSlammerManager>.Instance.RandomChangeSlammer(new List<ChangeCoinSlammerInfo> {
                    new ChangeCoinSlammerInfo(change.ChangeCoinType, change.ChangeCount,
                        new List<CoinSlammerTypes> {change.ChangeCoinType})
                }));
            } else {
                StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeSlammer(change.TargetCoinType,
                    change.ChangeCoinType, change.ChangeCount));
            }
        }
    }

    #endregion

    #region コア: パーティHP

    /// <summary>
    /// The shared HP loses the damage (never below 0).
    /// </summary>
    public void Damage(int damage) {
        if (!IsActive || IsDead) {
            return;
        }

        if (damage > 0) {
            currentHp = Mathf.Max(0, currentHp - damage);
        }

        UpdateHpView();
    }

    /// <summary>
    /// Heals a share of the maximum HP.
    /// </summary>
    private void Heal(float healRatio) {
        HealFixedValue(Utility.Round(MaxHp * healRatio), true);
    }

    private void PlayerHealHandler(int heal) {
        HealFixedValue(heal, true);
    }

    /// <summary>
    /// The shared HP gains the heal, up to the maximum HP.
    /// </summary>
    public void HealFixedValue(int heal, bool isEffect = false) {
        if (!IsActive || IsDead || heal <= 0) {
            return;
        }

        currentHp = Mathf.Min(MaxHp, currentHp + heal);
        UpdateHpView();

        if (isEffect) {
            ShowEffectRecovery(heal);
        }
    }

    /// <summary>
    /// Raises the maximum HP by a share of the base HP for some turns.
    /// </summary>
    private void AddHpDoping(float ratio, int turn) {
        var value = Utility.Round(playerTotalHp * ratio);
        if (!IsActive || value <= 0 || turn <= 0) {
            return;
        }

        hpDopingList.Add(new HpDoping(value, turn));
        ShowEffectDoping();
        UpdateHpView();
    }

    /// <summary>
    /// The member's heal with its heal buffs and debuffs; a zombie member heals nothing.
    /// </summary>
    private int CalculationHeal(int baseHeal, SlammerPlayer healer) {
        if (baseHeal <= 0) {
            return 0;
        }

        if (healer == null) {
            return baseHeal;
        }

        if (healer.IsZombie) {
            return 0;
        }

        var heal = baseHeal + baseHeal *
                   Singleton<BattleBridgeManager>.Instance.GetHealBuffValue(healer.BuffList, healer.DeBuffList);

        return Mathf.Max(1, (int) heal);
    }

    /// <summary>
    ///     復活 (continue): full HP and the members' ailments cured.
    /// </summary>
    public void Revival() {
        if (!IsActive) {
            return;
        }

        foreach (var player in players) {
            player.Revival();
        }

        currentHp = MaxHp;
        if (PlayerInfo) {
            PlayerInfo.Revival(currentHp, TotalDopingHp);
        }

        ShowEffectRecovery(currentHp);
    }

    private void UpdateHpView() {
        if (PlayerInfo) {
            PlayerInfo.SetHp(currentHp, TotalDopingHp);
        }
    }

    #endregion

    #region コア: 表示

    public void SetStageCount(int currentStage, int totalStage) {
        if (PlayerInfo) {
            PlayerInfo.SetStageCount(currentStage, totalStage);
        }
    }

    public void SetTurnCount(int turnCount) {
        if (PlayerInfo) {
            PlayerInfo.SetTurnCount(turnCount);
        }
    }

    public void SetFeverGaugePoint(int point) {
        if (PlayerInfo) {
            // The gauge shows at most a full bar.
            PlayerInfo.SetFeverGauge(Mathf.Clamp(point, 0, maxFeverPoint));
        }
    }

    public void ResetFeverGaugePoint() {
        if (PlayerInfo) {
            PlayerInfo.ResetFeverGauge();
        }
    }

    public void HidePlayer() {
        foreach (var player in players) {
            player.HideSlammer();
        }
    }

    public void WinningMove() {
        foreach (var player in players) {
            player.WinningMove();
        }
    }

    public void VoiceStart() {
        PlayMainVoice("start");
    }

    public void VoiceWin() {
        PlayMainVoice("win");
    }

    public void VoiceLose() {
        PlayMainVoice("lose");
    }

    private void VoiceAttack() {
        PlayMainVoice("attack");
    }

    private void PlayMainVoice(string kind) {
        Singleton<NLSoundManager>.Instance.PlayVoice(string.Format("type{0}_{1}", mainVoiceType, kind), false);
    }

    #endregion
}
