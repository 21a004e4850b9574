using System.Collections.Generic;

namespace Evvoto.KittensTwo {
    /// <summary>
    /// Kitten in battle. This class wraps a kitten with additional attributes and stats that are needed during battle.
    /// </summary>
    public interface IBattleKitten : IStatsHolder {
        
        /// <summary>
        /// The wrapped kitten, as set by InitializeWithKitten.
        /// </summary>
        IKitten Kitten { get; }
        void InitializeWithKitten(IKitten k);

        /// <summary>
        /// Default passive skill of the kitten
        /// </summary>
        /// <value>The kitten's passive skill.</value>
        ISkill PassiveSkill { get;  }     
        
        /// <summary>
        /// Default secondary attack of the kitten.
        /// </summary>
        /// <value>The kitten's secondary attack skill.</value>
        ISkill SecondaryAttackSkill { get;  }

        /// <summary>
        /// Default ultimate attack skill of the kitten.
        /// </summary>
        /// <value>The kitten's ultimate attack skill.</value>
        ISkill UltimateAttackSkill { get;  }

        /// <summary>
        /// Gets a random enemy from a different team (enemy of this Kitten).
        /// </summary>
        /// <value>A random enemy kitten.</value>
        IBattleKitten RandomEnemy { get; }

        /// <summary>
        /// Gets the kitten on the left member of the team.
        /// </summary>
        /// <value>The kitten on the left member of the team.</value>
        IBattleKitten TeamMemberOnTheLeft { get; }

        /// <summary>
        /// Gets the kitten on the right member of the team.
        /// </summary>
        /// <value>The kitten on the right member of the team.</value>
        IBattleKitten TeamMemberOnTheRight { get; }

        /// <summary>
        /// Gets the enemy kitten with the highest energy.
        /// </summary>
        /// <value>The enemy kitten with the highest Energy.</value>
        IBattleKitten EnemyWithHighestEnergy { get; }

        /// <summary>
        /// Gets all enemies (kittens from different teams).
        /// </summary>
        /// <value>All the enemies.</value>
        List<IBattleKitten> AllEnemies { get; }

        /// <summary>
        /// Gets all allies (kittens from the same team).
        /// </summary>
        /// <value>All the allies.</value>
        List<IBattleKitten> AllAllies { get; }



        /// <summary>
        /// Reference to the Battle of this kitten.
        /// </summary>
        /// <value>The Battle.</value>
        IBattle Battle { get; set; }

        /// <summary>
        /// Reference to the BattleTeam of this kitten.
        /// </summary>
        /// <value>The team.</value>
        IBattleTeam Team { get; set; }

        /// <summary>
        /// Hit points after whatever healing of points the kitten just took.
        /// </summary>
        /// <value>The kitten current hit points.</value>
        uint HitPoints { get; set; }

        /// <summary>
        /// Kitten's current energy, used to cast special ability.
        /// </summary>
        /// <value>The kitten's Energy.</value>
        uint Energy { get; set; }

        /// <summary>
        /// The cap for Energy. The special cooldown only counts down once Energy reaches this
        /// value.
        /// </summary>
        uint MaxEnergy { get; }

        /// <summary>
        /// Attack cooldown. Cooldown is decrement by one when it's the kitten's turn until it reaches 0. When it's 0, the kitten is ready to attack.
        /// </summary>
        /// <value>The attack cooldown.</value>
        int AttackCooldown { get; set; }
        
        /// <summary>
        /// Special Attack cooldown. Cooldown is decrement by one when it's the kitten's turn until it reaches 0, but it only decrements if the Energy has reached the max energy. When it's 0, the kitten is ready to cast the ultimate attack.
        /// </summary>
        /// <value>The kitten special cooldown.</value>
        int SpecialCooldown { get; set; }

        bool HasStartedBattle { get; }
        bool CanBeTarget { get; }
        bool IsAlive { get; }
        bool IsReadyToUltimateAttack { get; }
        bool IsReadyToSpecialAttack { get; }

        /// <summary>
        /// The lowest cooldown and highest agility in play are passed in, so readiness is judged
        /// against the other kittens rather than this one alone.
        /// </summary>
        bool IsReadyToAttack(int lowestCooldown, uint hightestAgility);
        void Hit(uint damage);
        void Heal(uint ammount);
        void ReceiveEnergy(uint ammount);
        
        int Id { get; set; }
        /// <summary>
        /// isFinal marks the last hit of a multi-hit attack.
        /// </summary>
        void ReceiveAttack(uint damage, IBattleKitten aggressor, bool isFinal);
        void ReceiveResponseAttack(uint damage, IBattleKitten aggressor);
        void CheckForDeath();
        /// <summary>
        /// damageMultiplier scales the base damage, so 1.5 deals half as much again. Set
        /// shouldAddEnergy to false for hits that should not charge energy.
        /// </summary>
        void DoPhysicalAttackTo(IBattleKitten kitten, float damageMultiplier, bool isFinal = true, bool shouldAddEnergy = true);
        void DoMagicalAttackTo(IBattleKitten kitten, float damageMultiplier, bool isFinal = true, bool shouldAddEnergy = true);
        bool IsPlayerKitten { get; }
        void PickupHeart();
        float UltimateMultiplier { get;}
        /// <summary>
        /// Returns a chance against the given target, so the odds can differ per target.
        /// </summary>
        int UltimateChanceFor(IBattleKitten target);
        float SecondaryMultiplier { get;}
        
        int SecondaryChanceFor(IBattleKitten target);
        void AddEffect(IBattleKittenEffect effect);
        List<IBattleKittenEffect> ActiveEffects { get; }

        /// <summary>
        /// A resting kitten sits out turns after RestForTurns. IsReadyToComeback shows when those
        /// turns have run out.
        /// </summary>
        bool IsResting { get; }
        bool IsReadyToComeback { get; }
        void RestForTurns(uint numberOfTurns);
        void FinishTurn();
        void Attack();
        void UpdateTime();

        /// <summary>
        /// The forever flag and the next-turn flag are separate switches for the ultimate attack.
        /// </summary>
        bool IsUltimateAttackEnabledForever { get; set; }
        void EnableUltimateAttackForNextTurn();
        /// <summary>
        /// This overload also takes the HUD view of the player kitten.
        /// </summary>
        void EnableUltimateAttackForNextTurn(PlayerKittenHudView v);
        bool IsUltimateAttackForNextTurn { get; set; }


        /// <summary>
        /// Signals that the views and stats listen to for each battle event.
        /// </summary>
        BattleSignals.KittenReceivedAttack SignalReceivedAttack { get; }
        BattleSignals.KittenPerformedBasicAttack SignalPerformedBasicAttack { get; }
        BattleSignals.KittenPerformedSpecialAttack SignalPerformedSpecialAttack { get; }
        BattleSignals.KittenPerformedUltimateAttack SignalPerformedUltimateAttack { get; }
        BattleSignals.KittenDidDamage SignalDidDamage { get; }
        BattleSignals.KittenDied SignalDied { get; }
        BattleSignals.KittenComeback SignalComeback { get; }
        BattleSignals.KittenHitPointsUpdated SignalUpdatedHitPoints { get; }
        BattleSignals.KittenEnergyUpdated SignalUpdatedEnergy { get; }
        BattleSignals.KittenEffectRemoved SignalRemovedEffect { get; }
        BattleSignals.KittenEffectAdded SignalAddedEffect { get; }
    }
}
