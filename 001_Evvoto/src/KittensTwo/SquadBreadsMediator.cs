/*
 * Runs SquadBreadsView.Initialize when the mediator registers. Removal adds nothing beyond the
 * base behavior.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class SquadBreadsMediator : EventMediator
	{
		[Inject]
		public SquadBreadsView View { get; set; }
		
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
