/*
 * Closes the tutorial view when the menu's squad-tapped signal fires, whatever type it carries.
 * The mediator subscribes before initializing the view and unsubscribes on removal.
 */
using Evvoto.Framework; 
using System;

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_4_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_3_4_View		View {get;set;}
		[Inject]					public MenuSignals.SquadTapped	SquadTappedSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.SquadTappedSignal.AddListener (OnSquadTapped);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.SquadTappedSignal.RemoveListener (OnSquadTapped);
		}

		#region Listeners
		/// <summary>
		/// The Type argument is ignored, so any squad tap ends this step.
		/// </summary>
		private void OnSquadTapped (Type t)
		{
			BFDebug.NotUsed (t);
			this.View.Close ();
		}
		#endregion

	}
}
