namespace Evvoto.KittensTwo
{
	using strange.extensions.mediation.impl;
	using UnityEngine;
	
	/// <summary>
	/// Shows Tutorial_2_1_View when registered and closes it when the HUD signals an ultimate
	/// trigger. The listener is added before Initialize and removed in OnRemove.
	/// </summary>
	public class Tutorial_2_1_Mediator : EventMediator
	{
		[Inject] public Tutorial_2_1_View View { get; set; }

		//Signals
		[Inject] public BattleHudSignals.HudTriggersUltimate SignalTriggerUltimate { get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			
			SignalTriggerUltimate.AddListener(OnTriggerUltimate);
			
			View.Initialize();
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
			
			SignalTriggerUltimate.RemoveListener(OnTriggerUltimate);
		}
		
		private void OnTriggerUltimate(PlayerKittenHudView v)
		{
			// Triggering the ultimate is the action this tutorial waits for, so it dismisses the
			// view.
			View.Close();
		}
	}
}
