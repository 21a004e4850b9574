/*
 * Closes the tutorial view when the upgrade-skill signal fires. It subscribes and initializes the
 * view on registration and unsubscribes on removal.
 */
using Evvoto.Framework; 

namespace Evvoto.KittensTwo
{
	public class Tutorial_5_3_Mediator : strange.extensions.mediation.impl.EventMediator
	{
		#region Injects
		[Inject]					public Tutorial_5_3_View		View {get;set;}
		[Inject]					public SquadViewSignals.UpgradeSkill UpgradeSkillSignal {get;set;}
		#endregion

		public override void OnRegister()
		{
			base.OnRegister ();
			this.UpgradeSkillSignal.AddListener (OnUpgradeSkill);

			this.View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			this.UpgradeSkillSignal.RemoveListener (OnUpgradeSkill);
		}

		#region Listeners
		/// <summary>
		/// Both the skill and the kitten are ignored, so upgrading any skill ends the step.
		/// </summary>
		private void OnUpgradeSkill (ISkill s, IKitten k)
		{
			BFDebug.NotUsed (s);
			BFDebug.NotUsed (k);
			this.View.Close ();
		}
		#endregion

	}
}
