/*
 * Declares a resource manager with two unsigned balances, coins and catnip, each with add and
 * spend operations.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo {

    public interface IBank : IResourceManager {

        uint Coins { get; }
        void AddCoins(uint coins);
        void SpendCoins(uint coins);

        uint Catnip {get;}
        void AddCatnip(uint catnip);
        void SpendCatnip(uint catnip);
    }
}
