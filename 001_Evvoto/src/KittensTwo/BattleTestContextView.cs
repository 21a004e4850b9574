/*
 * Unity context view that builds a BattleTestContext on Awake with itself as the view.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.framework.api;
namespace Evvoto.KittensTwo {

	public class BattleTestContextView : ContextView {

		public BattleTestContextView()
		{

		}

		void Awake() {

			context = new BattleTestContext(this);
		
		}

	}

}
