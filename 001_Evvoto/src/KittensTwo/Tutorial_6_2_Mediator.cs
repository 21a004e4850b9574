/*
 * Closes the tutorial view when the squad view signals entry into rarity-up confirmation. The
 * mediator subscribes and initializes the view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_6_2_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_6_2_View		View {get;set;}
		[Inject]					public SquadViewSignals.EnterConfirmRarityUp EnterConfirmRarityUpSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.EnterConfirmRarityUpSignal.AddListener (OnEnterConfirmRarityUp);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.EnterConfirmRarityUpSignal.RemoveListener (OnEnterConfirmRarityUp);
		}

		#region Listeners
		/// <summary>
		/// The signal carries no arguments, so every entry into the confirmation closes the view.
		/// </summary>
		private void OnEnterConfirmRarityUp ()
		{
			this.View.Close ();
		}
		#endregion

	}
}
