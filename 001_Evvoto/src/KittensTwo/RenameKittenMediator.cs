/*
 * Runs RenameKittenView.Initialize when the mediator registers. Removal adds nothing beyond the
 * base behavior.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class RenameKittenMediator : EventMediator
	{
		[Inject]
		public RenameKittenView View { get; set; }
		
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
