/*
 * Unity component that creates the battle context when its object awakes.
 */
using UnityEngine;
using strange.extensions.context.impl;
using Evvoto.Framework;
namespace Evvoto.KittensTwo {

	public class BattleContextView : ContextView {

		public BattleContextView()
		{

		}

		void Awake() {

			context = new BattleContext(this);
		
		}

	}

}
