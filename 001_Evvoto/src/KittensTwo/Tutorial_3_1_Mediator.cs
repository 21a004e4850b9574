/*
 * Shows the mandatory step 3.1 tutorial text when registered and closes it when a node tap is
 * signalled, listening only while the mediator is registered.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Tutorial step 3.1 closes when the player taps a node on the region map.
	/// </summary>
	public class Tutorial_3_1_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_3_1_View		View {get;set;}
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
		/// RegionMediator dispatches this signal only for unlocked locations, so tapping a locked
		/// node leaves the tutorial open.
		/// </summary>
		private void OnNodeTapped (LocationDef location)
		{
			BFDebug.NotUsed (location);
			this.View.Close ();
		}
		#endregion

	}
}
