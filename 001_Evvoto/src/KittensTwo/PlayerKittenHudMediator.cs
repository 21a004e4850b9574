/*
 * Relays battle signals to the player kitten HUD view. Hit point, energy and death signals carry a
 * kitten and reach the view only when that kitten is the one the view shows, while battle won and
 * lost both mark the view as finished whatever kitten it shows. When a HUD asks for the ultimate
 * attack, the signal carries that HUD view, so only the mediator owning that view enables the
 * ultimate for its kitten on the next turn.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo{

public class PlayerKittenHudMediator : EventMediator{

#region dependency

[Inject] public PlayerKittenHudView View { get; set; }
[Inject] public BattleSignals.KittenDied SignalKittenDied { get; set; }
[Inject] public BattleSignals.KittenHitPointsUpdated SignalKittenHitPointsUpdated { get; set; }
[Inject] public BattleSignals.KittenEnergyUpdated SignalKittenEnergyUpdated { get; set; }
[Inject] public BattleHudSignals.HudTriggersUltimate SignalTriggerUltimate { get; set; }
[Inject] public BattleSignals.BattleWon SignalBattleWon { get; set; }
[Inject] public BattleSignals.BattleLost SignalBattleLost { get; set; }

#endregion

private IBattleKitten Kitten {
	get {
		return View.Kitten;
	}
}

public override void OnRegister ()
{	
	base.OnRegister ();
	SignalTriggerUltimate.AddListener( OnTriggerUltimate );
	SignalKittenHitPointsUpdated.AddListener( OnHitPointsUpdated );
	SignalKittenEnergyUpdated.AddListener( OnEnergyUpdated );
	SignalKittenDied.AddListener( OnKittenDied );
	SignalBattleWon.AddListener( OnBattleFinished );
	SignalBattleLost.AddListener( OnBattleFinished );
	View.Initialize();
}

public override void OnRemove ()
{
	base.OnRemove ();
	SignalTriggerUltimate.RemoveListener( OnTriggerUltimate );
	SignalKittenHitPointsUpdated.RemoveListener( OnHitPointsUpdated );
	SignalKittenEnergyUpdated.RemoveListener( OnEnergyUpdated );
	SignalKittenDied.RemoveListener( OnKittenDied );
	SignalBattleWon.RemoveListener( OnBattleFinished );
	SignalBattleLost.RemoveListener( OnBattleFinished );
}

private void OnHitPointsUpdated( IBattleKitten kitten )
{
	if( kitten == Kitten ){
		View.UpdateHitPoints();
	}
}

private void OnEnergyUpdated( IBattleKitten kitten )
{
	if( kitten == Kitten ){
		View.UpdateEnergy();
	}
}

private void OnKittenDied( IBattleKitten kitten )
{
	if( kitten == Kitten ){
		View.OnKittenDied();
	}
}

private void OnBattleFinished()
{
	View.OnBattleFinished();
}

private void OnTriggerUltimate( PlayerKittenHudView v )
{
	// Every player HUD mediator hears this signal, so the sender's view identifies which kitten
	// should get the ultimate.
	if( View == v ){
		Kitten.EnableUltimateAttackForNextTurn( v );
	}
}

}

} // namespace
