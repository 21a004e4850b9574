/*
 * Ties RarityUpView to the mediator lifecycle. Initialize runs on registration, and TearDown runs
 * before base removal so that the view's spawned kitten scene is destroyed.
 */
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class RarityUpMediator : EventMediator
	{
		[Inject]
		public RarityUpView View { get; set; }
		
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
