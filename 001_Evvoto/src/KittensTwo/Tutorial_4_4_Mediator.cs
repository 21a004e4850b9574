/*
 * Closes the tutorial view when the small kitten HUD signals an interaction during battle. The
 * mediator subscribes and initializes the view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_4_4_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_4_4_View		View {get;set;}
		[Inject]					public BattleHudSignals.SmallKittenHudInteracts SignalSmallKittenHudInteracts {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.SignalSmallKittenHudInteracts.AddListener (OnHudInteracts);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.SignalSmallKittenHudInteracts.RemoveListener (OnHudInteracts);
		}

		#region Listeners
		/// <summary>
		/// The HUD view argument is ignored, so an interaction with any small kitten HUD ends the
		/// step.
		/// </summary>
		private void OnHudInteracts (SmallKittenHudView v)
		{
			BFDebug.NotUsed (v);
			this.View.Close ();
		}
		#endregion

	}
}
