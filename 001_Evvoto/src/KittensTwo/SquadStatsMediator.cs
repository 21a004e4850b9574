/*
 * Initializes the stats view when the mediator registers; removal only runs the base cleanup.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class SquadStatsMediator : EventMediator
	{
		[Inject]
		public SquadStatsView View { get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			View.Initialize();
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
		}
	}
}
