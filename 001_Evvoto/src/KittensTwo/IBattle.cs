/*
 * Declares a turn-based battle's lifecycle: starting, escaping, advancing turns and waves, picking
 * the kitten ready to attack, death checks, remaining time, and the player and enemy teams.
 */
using System;

namespace Evvoto.KittensTwo {
    public interface IBattle {
        void Start();
        void Escape();
        void MoveToNextTurn();
        void MoveToNextWave();
        void MakeKittenReadyAttack();
        void KittenFinishedTurn(IBattleKitten kitten);
        void CheckForDeaths();
        TimeSpan RemainingTime { get; set; }
        void AddEnemyTeam(IBattleTeam team);
        IBattleTeam EnemyTeam { get; set; }
        IBattleTeam PlayerTeam { get; set; }
        IBattleKitten KittenReadyToAttack { get;  }
        bool IsStarted { get; }
    }
}
