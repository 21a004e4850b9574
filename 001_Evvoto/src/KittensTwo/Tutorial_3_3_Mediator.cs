/*
 * Subscribes to the configure-team play-button signal and initializes the view on registration.
 * The view closes when that button is tapped, and the subscription is dropped on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_3_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_3_3_View		View {get;set;}
		[Inject]					public RegionSignals.ConfigureTeam.PlayButtonTapped	WillEnterBattleSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.WillEnterBattleSignal.AddListener (OnWillEnterBattle);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			// Without this, a later tap would still reach this removed mediator and close its
			// view.
			this.WillEnterBattleSignal.RemoveListener (OnWillEnterBattle);
		}

		#region Listeners
		private void OnWillEnterBattle ()
		{
			this.View.Close ();
		}
		#endregion

	}
}
