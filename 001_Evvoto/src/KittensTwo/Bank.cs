/*
 * Keeps the player's coins and catnip as two named values in the inherited ResourceManager store,
 * under the keys "coins" and "catnip". The uint properties read them back, and the Add and Spend
 * methods change them through AddValue.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class Bank : ResourceManager, IBank
    {
        //PROPERTIES
        //------------------------------------------------------------------
        public uint Coins { get { return (uint)ValueAt("coins"); } }
        
        public uint Catnip { get { return (uint)ValueAt("catnip"); } }
        //------------------------------------------------------------------
        
        //METHODS
        //------------------------------------------------------------------
        public void AddCoins(uint coins)
        {
            AddValue((int)coins, "coins");
        }

        public void AddCatnip(uint catnip)
        {
            AddValue((int)catnip, "catnip");
        }
        
        /// <summary>
        /// Spending adds a negated amount. With Coins at 50, SpendCoins(20) asserts 50 &gt;= 20 and
        /// calls AddValue(-20, "coins"), leaving 30.
        /// </summary>
        public void SpendCoins(uint coins)
        {
            BFDebug.Assert(Coins >= coins);
            AddValue((int)coins * -1, "coins");
        }
        
        public void SpendCatnip(uint catnip)
        {
            BFDebug.Assert(Catnip >= catnip);
            AddValue((int)catnip * -1, "catnip");
        }
        //------------------------------------------------------------------
    }
}
