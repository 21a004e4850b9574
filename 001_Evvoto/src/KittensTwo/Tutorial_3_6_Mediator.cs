/*
 * Closes the tutorial view on the upgrade-kitten-promotion signal, like the earlier promotion
 * step. It subscribes and initializes the view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_6_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_3_6_View		View {get;set;}
		[Inject]					public SquadViewSignals.UpgradeKittenPromotion UpgradePromotionSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.UpgradePromotionSignal.AddListener (OnUpgradePromotion);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.UpgradePromotionSignal.RemoveListener (OnUpgradePromotion);
		}

		#region Listeners
		/// <summary>
		/// Any promoted kitten closes the view, because the argument is ignored.
		/// </summary>
		private void OnUpgradePromotion (IKitten k)
		{
			BFDebug.NotUsed (k);
			this.View.Close ();
		}
		#endregion

	}
}
