/*
 * Mediator for Pickup views that only adds trace output around the base registration and removal.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;
	using strange.extensions.mediation.impl;
	
	public class PickupMediator : Mediator
	{
		[Inject] public Pickup View { get; set; }
		
		public override void OnRegister()
		{
			BFDebug.Trace();
			base.OnRegister();
		}
		
		public override void OnRemove()
		{
			BFDebug.Trace();
			base.OnRemove();
		}
	}
}
