using UnityEngine;

namespace Evvoto.KittensTwo {
    /// <summary>
    /// A timed or passive effect attached to a battle kitten. As an IStatFilter it can change the
    /// kitten's stats while it is active.
    /// </summary>
    public interface IBattleKittenEffect : IStatFilter {
        
        IBattleKitten BattleKitten { get; }

        /// <summary>
        /// An inactive effect stays attached to the kitten but does not apply.
        /// </summary>
        bool Inactive { get; set; }

        /// <summary>
        /// Updates the effect's time if it has one. If not, do nothing.
        /// </summary>
        void UpdateTime();


        /// <summary>
        /// Execute the effect.
        /// </summary>
        void Execute();


        /// <summary>
        /// Destroy this instance.
        /// </summary>
        void Destroy();



        /// <summary>
        /// Whether this effect has an icon to attach to the kitten
        /// </summary>
        bool HasIcon {get;}

        /// <summary>
        /// If the effect has an icon, get a path to the ArsenalKittens/Prefabs folder. i.e: "RoundedWoodShield/BuffIcon" or "Missile/DebuffIcon". It should return null if it has no icon
        /// </summary>
        /// <returns>The icon prefab path.</returns>
        string GetIconPrefabPath();
    }
}
