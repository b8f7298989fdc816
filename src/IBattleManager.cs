/*
 * Abstract MonoBehaviour base for battle managers. Turn, pause, fever, slot and dark-stage state
 * are abstract properties that every subclass must supply. The event and command methods default
 * to empty bodies, so a subclass overrides only the ones it handles.
 */
using System.Collections;
using UnityEngine;

public abstract class IBattleManager : MonoBehaviour {
    public virtual void FinishSkillAttack() {
    }

    public virtual void FinishPlayerAttack() {
    }

    public virtual void EnemyAsphyxia() {
    }
    public virtual void EnemyDead() {
    }
    public virtual void PlayerDead() {
    }

    public abstract bool IsActive { get; }
    public abstract bool PlayerTurn { get; }

    /// <summary>
    /// yield break makes the default a coroutine that ends on its first step, so callers can still
    /// start or yield on it.
    /// </summary>
    public virtual IEnumerator DropUnit(int dropUnitId, Vector3 dropPosition) {
        yield break;
    }


    public abstract bool IsPause { get; }

    public abstract bool IsFeverTime { get; }
    public abstract bool IsStartFever { get; }

    public virtual void AddFeverPoint(int point) {
    }
    public virtual void AddFeverPointRatio(float ratio) {
    }
    public virtual void AddFeverPointToMax() {
    }
    public virtual void SubtractFeverPointRatio(float ratio) {
    }

    public virtual void StartFeverTime() {
    }
    public virtual void FinishFeverTime() {
    }
    public virtual void FinishFever() {
    }
    public virtual void ResetFeverPoint() {
    }

    public abstract bool IsSlot { get; }
    public abstract bool IsMaxSlotBetCount { get; }
    public abstract bool CanSlotBet { get; }
    public abstract bool IsFeverPointMax { get; }

    public abstract int TurnCount { get; }


    public virtual void AddSlotBetCount(int betCount) {
    }


    public virtual void StartSlot() {
    }
    public virtual void EndSlot() {
    }

    public virtual void StartDarkStage() {
    }
    public virtual void EndDarkStage() {
    }
}
