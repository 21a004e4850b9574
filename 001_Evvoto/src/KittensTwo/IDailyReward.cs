/*
 * Declares a daily reward made of catnip, coins, treats and items, with write-only treat and item
 * counts.
 */
using System.Collections.Generic;


namespace Evvoto.KittensTwo {

    public interface IDailyReward {
        uint NumberOfTreats { set; }
        uint NumberOfItems { set; }
        
        uint Catnip { get; set; }
        uint Coins { get; set; }


        List<ITreat> Treats { get; }
        List<ILoot> Items { get; }

        List<ILoot> TreatsAndItems { get; }
    }

}
