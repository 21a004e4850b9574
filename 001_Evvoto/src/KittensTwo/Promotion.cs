/*
 * Game entity bound to a PromotionDef, with no behaviour of its own.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
    public class Promotion : GameEntity<PromotionDef>
    {
		public Promotion ()
		{
		}
    }
}
