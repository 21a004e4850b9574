/*
 * Declares per-battle statistics: damage credited to each kitten, deaths, the reward, the stars
 * and XP won, and loot that can be read as a whole list or by index.
 */
using System.Collections.Generic;

namespace Evvoto.KittensTwo {
    public interface IBattleStats {
        IBattle Battle { get; set; }
        void KittenDidDamage(IBattleKitten kitten, uint damage);
        void KittenDied(IBattleKitten kitten);
        uint DamageDoneByKitten(IBattleKitten kitten);
        IReward Reward { get; set; }
        uint StarsWon { get; }
        uint HeroXPWon { get; set; }
        uint KittensXPWon { get; set; }
        List<ILoot> Loots { get; }
        uint LootsCount { get; }
        ILoot LootAtIndex(uint index);
    }
}
