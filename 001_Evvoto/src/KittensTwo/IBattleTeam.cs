using System.Collections.Generic;


namespace Evvoto.KittensTwo {

    /// <summary>
    /// One side in a battle. ActualKittens holds the underlying kittens, and Kittens holds their
    /// battle wrappers.
    /// </summary>
    public interface IBattleTeam {
        
        List<IKitten> ActualKittens { get; }
        List<IBattleKitten> Kittens { get; set; }

        bool IsPlayerTeam { get; }

        void UpdateTime();


        bool AllDead { get; }


        // returns a random Kitten instance of this team of kittens.
        IBattleKitten RandomTargetKitten { get; }
        /// <summary>
        /// These are the kittens that can be targeted, as opposed to AliveKittens.
        /// </summary>
        List<IBattleKitten> TargetKittens { get; }

        List<IBattleKitten> AliveKittens { get; }
        /// <summary>
        /// Skips dead neighbours and finds the nearest alive kitten on that side.
        /// </summary>
        IBattleKitten AliveKittenOnTheLeftOf(IBattleKitten kitten);
        IBattleKitten AliveKittenOnTheRightOf(IBattleKitten kitten);

        IBattleKitten KittenWithLowestHP();
        IBattleKitten KittenWithHighestEnergy();
        
        /// <summary>
        /// frontRow chooses the row, which IsKittenInFront reports later.
        /// </summary>
        void AddKitten(IBattleKitten k, bool frontRow);

        bool IsKittenInFront(IBattleKitten k);
        
        /// <summary>
        /// Reference to the Battle of this instance.
        /// </summary>
        /// <value>The Battle.</value>
        IBattle Battle { get; set; }
    }
}
