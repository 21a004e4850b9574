/*
 * Mediator for a ChestCell: when the mediator registers, it calls the cell's Initialize, which
 * sets the icon and schedules the tint.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ChestMediator : EventMediator
	{
		[Inject] public ChestCell View { get; set; }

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
