/*
 * A merchant item whose price is not counted in coins. Buying it adds GoldAmount to the bank's
 * coins, and it shows the coins icon; Buy performs only this credit.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
  public class GoldBundle : MerchantItem, IItemWithPrice, IGoldBundle, IMerchantItem
  {
    public GoldBundle()
    {
    }

    [Inject]
    public IBank Bank { get; set; }

    public uint GoldAmount { get; set; }

    public override bool PriceIsInCoins
    {
      get { return false; }
    }

    public override string IconName
    {
      get
      {
        return "bk_icon_coins";
      }
    }

    public override string LocalizedTitle { get; set; }

    public override void Buy()
    {
      this.Bank.AddCoins(this.GoldAmount);
    }
  }
}
