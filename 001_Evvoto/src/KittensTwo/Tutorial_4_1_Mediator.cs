/*
 * Closes the tutorial view when a region node is tapped. The mediator subscribes and initializes
 * the view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_4_1_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_4_1_View		View {get;set;}
		[Inject]					public RegionSignals.NodeTapped	SignalNodeClicked {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.SignalNodeClicked.AddListener (OnNodeTapped);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.SignalNodeClicked.RemoveListener (OnNodeTapped);
		}

		#region Listeners
		/// <summary>
		/// The tapped location is ignored, so the first node tap of any kind ends the step.
		/// </summary>
		private void OnNodeTapped (LocationDef location)
		{
			BFDebug.NotUsed (location);
			this.View.Close ();
		}
		#endregion

	}
}
