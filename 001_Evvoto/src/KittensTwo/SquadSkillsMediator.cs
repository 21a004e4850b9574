/*
 * Connects the skills view to the UpgradeSkill signal. It initializes the view on register and
 * reloads the view after each upgrade.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class SquadSkillsMediator : EventMediator
	{
		[Inject]
		public SquadSkillsView View { get; set; }
		
		[Inject]
		public SquadViewSignals.UpgradeSkill UpgradeSkillSignal { get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			UpgradeSkillSignal.AddListener(OnSkillUpgrade);
			View.Initialize();
		}
		
		public override void OnRemove()
		{
			View.TearDown();
			UpgradeSkillSignal.RemoveListener(OnSkillUpgrade);
			base.OnRemove();
		}
		
		protected void OnSkillUpgrade(ISkill s, IKitten k)
		{
			BFDebug.NotUsed(s);
			BFDebug.NotUsed(k);
			// Unity calls UpdateView by name after 0.02 seconds, so renaming that method breaks
			// this call without a compile error.
			View.Invoke("UpdateView", 0.02f);
		}
	}
}
