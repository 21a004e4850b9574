/*
 * Unity context view that creates a BattleTestAllContext on Awake and passes itself in as the
 * view.
 */
using UnityEngine;
using strange.extensions.context.impl;
using Evvoto.Framework;
namespace Evvoto.KittensTwo {

	public class BattleTestAllContextView : ContextView {

		public BattleTestAllContextView()
		{

		}

		void Awake() {

			context = new BattleTestAllContext(this);
		
		}

	}

}
