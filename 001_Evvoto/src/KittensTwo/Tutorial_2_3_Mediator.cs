/*
 * Calls View.Initialize once the mediator is registered, which starts the tutorial's chest
 * animation and text.
 */
using UnityEngine;

namespace Evvoto.KittensTwo {
	public class Tutorial_2_3_Mediator : strange.extensions.mediation.impl.EventMediator {
		[Inject]
	    public Tutorial_2_3_View View { get; set; }


		public Tutorial_2_3_Mediator() {
		}


		public override void OnRegister() {
			base.OnRegister();
			View.Initialize();
		}


		public override void OnRemove() {
			base.OnRemove();
		}
	}
}
