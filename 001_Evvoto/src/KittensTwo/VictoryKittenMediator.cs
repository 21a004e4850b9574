/*
 * Mediator for VictoryKittenView that only passes registration and removal to the base class.
 */
using UnityEngine;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class VictoryKittenMediator : Mediator
	{
		// View
		[Inject] public VictoryKittenView View { get; set; }

		/// <summary>
		/// Read through View on each access.
		/// </summary>
		IKitten Kitten { get { return View.Kitten; } }
	
		public override void OnRegister()
		{
			base.OnRegister();
		}

		public override void OnRemove()
		{
			base.OnRemove();
		}
	}
}
