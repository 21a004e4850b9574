/*
 * Mediator for PauseView; registration only runs the base step and removal does nothing.
 */
namespace Evvoto.KittensTwo
{
	public class PauseMediator : strange.extensions.mediation.impl.EventMediator
	{
		// View
		[Inject] public PauseView View { get; set; }
	
		public override void OnRegister()
		{
			base.OnRegister();

		}

		public override void OnRemove()
		{
		}
	}
}
