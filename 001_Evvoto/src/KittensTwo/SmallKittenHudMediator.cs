/*
 * Refreshes a small kitten portrait when the model reports a kitten change. The signal's kitten is
 * compared by reference with the kitten info the view holds, and on a match the view is redrawn
 * from that same info.
 */
using strange.extensions.mediation.impl;

using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo{

public class SmallKittenHudMediator : EventMediator {

#region dependency

[Inject] public SmallKittenHudView View { get; set; }
[Inject] public ModelSignals.KittenUpdated SignalKittenUpdated { get; set; }

#endregion

private IKittenInfo Kitten {
	get {
		return View.KittenInfo;
	}
}

public override void OnRegister ()
{	
	base.OnRegister();
	SignalKittenUpdated.AddListener( OnKittenUpdated );
}

public override void OnRemove ()
{
	SignalKittenUpdated.RemoveListener( OnKittenUpdated );
	base.OnRemove ();
}

protected void OnKittenUpdated( IKitten k )
{
	if( k == Kitten ){
		View.UpdateWithKittenInfo( View.KittenInfo );
	}
}

}//class

} // namespace
