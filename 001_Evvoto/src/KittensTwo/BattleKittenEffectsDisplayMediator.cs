/*
 * Links battle signals to the effect display of one kitten. Nothing is shown until that kitten's
 * view reports it has finished initialising for battle; at that point the display is prepared and
 * every active effect that has an icon is added in one pass. Afterwards, effect added and removed
 * signals are filtered to this kitten and to effects with icons, and each icon is loaded from a
 * prefab through the object factory and handed to the display.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using Evvoto.Framework;


namespace Evvoto.KittensTwo{
	
public class BattleKittenEffectsDisplayMediator : EventMediator {
	
private bool IsInitializedAfterBattleStarted { get; set; }

#region Dependency

[Inject] public BattleKittenEffectsDisplay View { get; set; }
[Inject] public BattleSignals.KittenEffectRemoved SignalEffectRemoved { get; set; }
[Inject] public BattleSignals.KittenEffectAdded SignalEffectAdded { get; set; }
[Inject] public BattleViewSignals.BattleKittenViewInitializedAfterBattleStart SignalBattleKittenViewInitialized { get; set; }
[Inject] public IGameObjectsFactory GameObjectsFactory { get; set; }
	
#endregion

IBattleKitten Kitten{ get{ BFDebug.AssertNotNull( View ); return View.Kitten; } }

public override void OnRegister ()
{
	base.OnRegister();
	SignalBattleKittenViewInitialized.AddListener( OnBattleKittenViewInitialized );
	SignalEffectAdded.AddListener( OnEffectAdded );
	SignalEffectRemoved.AddListener( OnEffectRemoved );
	View.Initialize();
}

public override void OnRemove ()
{
	base.OnRemove ();
	SignalBattleKittenViewInitialized.RemoveListener( OnBattleKittenViewInitialized );
	SignalEffectAdded.RemoveListener( OnEffectAdded );
	SignalEffectRemoved.RemoveListener( OnEffectRemoved );
	View.TearDown();
}

private void OnBattleKittenViewInitialized( BattleKittenView bkview )
{
	BFDebug.AssertNotNull( bkview );
	// The signal fires for every kitten view, so only the one belonging to this display is acted
	// on.
	if( Kitten == bkview.Kitten ){
		View.InitializeAfterBattleStarted();
		// The flag is raised before the existing effects are added, and from then on new effects
		// go through OnEffectAdded instead.
		IsInitializedAfterBattleStarted = true;
		foreach( IBattleKittenEffect effect in Kitten.ActiveEffects ){
			if( effect.HasIcon ){
				AddIconForEffect( effect );
			}
		}
	}
}

private void AddIconForEffect( IBattleKittenEffect effect )
{
	BFDebug.AssertNotNull( Kitten );
	BFDebug.AssertNotNull( effect );
	string iconPrefabPath = effect.GetIconPrefabPath();
	BFDebug.AssertNotNull( iconPrefabPath );
	// The effect supplies a name, which is turned into a full status-icon prefab path; the prefab
	// must carry a BattleKittenEffectIcon component.
	string iconPrefabPathFinal = Path.ForStatusIconPrefab( iconPrefabPath );
	BFDebug.AssertNotNull( iconPrefabPathFinal );
	GameObject iconObj = GameObjectsFactory.InstantiatePrefab( iconPrefabPathFinal );
	BattleKittenEffectIcon icon = iconObj.GetComponent<BattleKittenEffectIcon>();
	icon.Effect = effect;
	View.AddEffectIcon( icon );
}

private void OnEffectAdded( IBattleKittenEffect effect )
{
	if( IsInitializedAfterBattleStarted && effect.BattleKitten == Kitten && effect.HasIcon ){ 
		AddIconForEffect( effect );
	}
}

private void OnEffectRemoved( IBattleKittenEffect effect )
{
	// Uses the same three conditions as OnEffectAdded, so removal is only asked for effects that
	// were given an icon, which RemoveIconForEffect asserts.
	if( IsInitializedAfterBattleStarted && effect.BattleKitten == Kitten && effect.HasIcon ){ 
		View.RemoveIconForEffect( effect );
	}
}

}
} // namespace
