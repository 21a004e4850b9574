/*
 * Base for effects with a lifetime: the timeout is scaled by 10 into ticks, each UpdateTime
 * removes one, and at zero OnTimeout traces and destroys the effect.
 */
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
	public class TimedBattleEffect : BattleKittenEffect
	{
        public TimedBattleEffect(IBattleKitten kitten, uint timeout) : base(kitten)
		{
			// Timeout 3 becomes 30 ticks, ending on the thirtieth UpdateTime call.
			this.Timeout = timeout * 10;
        }

        protected uint Timeout { get; set; }

		public override void UpdateTime ()
		{
			this.Timeout -= 1;

			if (this.Timeout <= 0)
			{
                this.OnTimeout();
			}
		}

		public virtual void OnTimeout() 
		{
			BFDebug.Trace();
            this.Destroy();
		}

	}
}
