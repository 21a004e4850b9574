/*
 * Runs SquadKittenView.Initialize on registration and calls TearDown before base removal, which
 * destroys the view's spawned kitten scene.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class SquadKittenMediator : EventMediator
	{
		[Inject]
		public SquadKittenView View { get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			this.View.Initialize();
		}

		public override void OnRemove()
		{
			this.View.TearDown();
			base.OnRemove();
		}
	}
}
