/*
 * An empty interface; implementing types need provide no members.
 */
namespace Evvoto.Framework.Store
{
    public interface IBillerPurchaseReceipt
    {
    }
}
