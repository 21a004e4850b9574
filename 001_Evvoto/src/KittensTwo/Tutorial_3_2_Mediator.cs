/*
 * Ties the tutorial view to the configure-team tap signal. On registration the mediator subscribes
 * and initializes the view. Any tap closes the view, whichever location view sent it, and removal
 * unsubscribes.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_2_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_3_2_View		View {get;set;}
		[Inject]					public RegionSignals.LocationInfo.ConfigureTeamButtonTapped	ConfigureTappedSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.ConfigureTappedSignal.AddListener (OnConfigureTeamTapped);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			// Unsubscribing here stops later taps from calling Close on a view whose mediator is
			// gone.
			this.ConfigureTappedSignal.RemoveListener (OnConfigureTeamTapped);
		}

		#region Listeners
		private void OnConfigureTeamTapped (LocationInfoView view)
		{
			BFDebug.NotUsed (view);
			this.View.Close ();
		}
		#endregion

	}
}
