/*
 * Initialises the inventory view when it is registered, which builds its list and opens on the
 * treats filter; removal only runs base teardown.
 */
using strange.extensions.mediation.impl;
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class InventoryMediator : EventMediator
	{		
		[Inject] public InventoryView View{ get; set; }

		public override void OnRegister()
		{
			base.OnRegister ();
			View.Initialize ();
		}
    	
		public override void OnRemove ()
		{
			base.OnRemove ();
		}
		
	}
}
