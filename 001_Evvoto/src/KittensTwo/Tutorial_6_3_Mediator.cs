/*
 * Closes the tutorial view when the upgrade-kitten-evolution signal fires. It subscribes and
 * initializes the view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_6_3_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_6_3_View		View {get;set;}
		[Inject]					public SquadViewSignals.UpgradeKittenEvolution UpgradeEvolutionSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.UpgradeEvolutionSignal.AddListener (OnUpgrade);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.UpgradeEvolutionSignal.RemoveListener (OnUpgrade);
		}

		#region Listeners
		/// <summary>
		/// The kitten argument is ignored, so any evolution upgrade closes the view.
		/// </summary>
		private void OnUpgrade (IKitten k)
		{
			BFDebug.NotUsed (k);
			this.View.Close ();
		}
		#endregion

	}
}
