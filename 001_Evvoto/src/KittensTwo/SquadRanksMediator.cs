/*
 * Runs SquadRanksView.Initialize when the mediator registers. Removal adds nothing beyond the base
 * behavior.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class SquadRanksMediator : EventMediator
	{
		[Inject]
		public SquadRanksView View { get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove();
		}
	}
}
