/*
 * Closes the tutorial view when the unlock-kitten signal fires. It subscribes and initializes the
 * view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_4_5_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_4_5_View		View {get;set;}
		[Inject]					public SquadViewSignals.UnlockKitten UnlockKittenSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.UnlockKittenSignal.AddListener (OnUnlockKitten);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.UnlockKittenSignal.RemoveListener (OnUnlockKitten);
		}

		#region Listeners
		/// <summary>
		/// The kitten definition is ignored, so unlocking any kitten closes the view.
		/// </summary>
		private void OnUnlockKitten (KittenDef k)
		{
			BFDebug.NotUsed (k);
			this.View.Close ();
		}
		#endregion

	}
}
