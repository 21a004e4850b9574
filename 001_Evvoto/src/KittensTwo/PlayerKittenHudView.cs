/*
 * Draws the player kitten's energy bar and lets the player request the ultimate attack. The bar is
 * split into a fill mask and an unfill mask; at exactly full energy both are hidden and a ready
 * image appears with a repeating glow. Energy changes are not applied at once: AnimateProgress
 * records start and change, and Update steps Delta from 0 to 1 over several frames. Initialize
 * eases the HUD to local y 0 and starts with an empty bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo{

public class PlayerKittenHudView : KittenHudView {

#region serialized

[SerializeField] private Image FillImage = null;
[SerializeField] private RectTransform FillMask = null;
[SerializeField] private Image UnfillImage = null;
[SerializeField] private RectTransform UnfillMask = null;
[SerializeField] private Image ReadyImage = null;
[SerializeField] private BFSprite IconImage = null;
[SerializeField] private GameObject UltimateActivatedObj = null;
[SerializeField] private Transform GlowHolder = null;
[SerializeField] private GameObject GlowObj = null;

[SerializeField] private BFSprite KittenIconImage = null;

#endregion

#region fields

/// <summary>
/// Delta is the animation position from 0 to 1; at 1 Update does nothing, so no animation runs
/// before the first energy update.
/// </summary>
private float Delta = 1.0f;
private float CurrentProgress;
private float FromValue;
private float ToAdd;

private bool BattleFinished;
private bool Glowing{ get; set; }
/// <summary>
/// The glow coroutine is started by name so that StopCoroutine with the same string can halt it.
/// </summary>
private const string ROUTINE_GLOW = "RoutineGlow";
private const float GlowFrequency = 0.1f;
private const float GlowLifespan = 0.35f;
private const float GlowScaleTarget = 1.4f;

#endregion

#region dependency

[Inject] public BattleHudSignals.HudTriggersUltimate SignalTriggerUltimate{ get; set; }

#endregion

public void Initialize()
{
	HitPointsPB.NonAnimatedCurrentProgress = 1f;
	SetEnergyProgress( 0f );
	LeanTween.moveLocalY( gameObject, 0f, 0.5f ).setEase( LeanTweenType.easeOutExpo );
}

public override void Redraw ()
{
	IconImage.ReloadWithName( Kitten.UltimateAttackSkill.IconName );
	KittenIconImage.ReloadWithName( Kitten.Kitten.IconName );
}

public void UpdateEnergy()
{
	BFDebug.AssertNotNull( Kitten );
	float nextProgress = (float)Kitten.Energy / (float)Kitten.MaxEnergy;
	// Caps the bar at full, so 120 energy of 100 still shows 1.0.
	if( Kitten.Energy >= Kitten.MaxEnergy ){
		nextProgress = 1.0f;
	}
	AnimateProgress( CurrentProgress, nextProgress );
}

public void OnKittenDied()
{
	// Setting Delta to 1 halts any running animation, which would otherwise overwrite the empty
	// bar on the next frame.
	Delta = 1f;
	SetEnergyProgress( 0f );
}

public void OnTriggerUltimate()
{
	if( !BattleFinished && Kitten.IsAlive ){
		SignalTriggerUltimate.Dispatch( this );
	}
}

public void OnBattleFinished()
{
	BattleFinished = true;
}

public void CreateUltimateActivateEffect()
{
	GameObject obj = Object.Instantiate( UltimateActivatedObj );
	IconAnimator animator = obj.GetComponent< IconAnimator >();
	animator.AttachToParent( transform );
	animator.SetPosition( FillMask.anchoredPosition );
}

private void AnimateProgress( float fromProgress, float toProgress )
{
	// An animation that is still running is retargeted from its current value, so the bar carries
	// on from where it is.
	CurrentProgress = toProgress;
	FromValue = fromProgress;
	ToAdd = toProgress - fromProgress;
	Delta = 0f;
}

protected override void Update ()
{
	base.Update ();

	if( Delta < 1.0f ){
		// Each frame moves Delta by at most 0.05, so an animation takes at least 20 frames; at 60
		// frames per second deltaTime times 4 is about 0.067 and the cap applies.
		Delta += Mathf.Min( 0.05f, Time.deltaTime * 4 );
		if( Delta > 1 ){ Delta = 1;}

		CurrentProgress = FromValue + Delta * ToAdd;
		SetEnergyProgress( CurrentProgress );
	}
}

private void SetEnergyProgress( float progress )
{
	float width = ReadyImage.rectTransform.sizeDelta.x;
	// Only a progress of exactly 1 shows the ready state; every other value shows the split bar.
	if( progress == 1 ){
		FillMask.gameObject.SetActive( false );
		UnfillMask.gameObject.SetActive( false );
		ReadyImage.gameObject.SetActive( true );
		if( !Glowing ){
			StartCoroutine( ROUTINE_GLOW );
			Glowing = true;
		}
	}else{
		FillMask.gameObject.SetActive( true );
		UnfillMask.gameObject.SetActive( true );
		ReadyImage.gameObject.SetActive( false );
		// The fill grows from the left edge and the unfill fills the rest from the right: for
		// width 100 and progress 0.3, the fill is 30 wide at x -35 and the unfill 70 wide at x 15.
		FillMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width * progress);
		FillMask.localPosition = new Vector3( ( -width + FillMask.sizeDelta.x ) / 2.0f , FillMask.localPosition.y, FillMask.localPosition.z );
		UnfillMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width * ( 1 - progress ) );
		UnfillMask.localPosition = new Vector3( ( width - UnfillMask.sizeDelta.x ) / 2.0f , UnfillMask.localPosition.y, UnfillMask.localPosition.z );
		if( Glowing ){
			StopCoroutine( ROUTINE_GLOW );
			Glowing = false;
		}
	}
}

/// <summary>
/// Spawns a new glow every 0.1 seconds, each lasting 0.35 seconds, so three or four overlap at a
/// time until SetEnergyProgress stops the routine.
/// </summary>
IEnumerator RoutineGlow()
{
	while( true ){
		GameObject imageGlowInst = Instantiate( GlowObj );
		imageGlowInst.transform.SetParent( GlowHolder.transform );
		imageGlowInst.transform.localPosition = Vector3.zero;
		imageGlowInst.transform.localScale = new Vector3( 1, 1, 1);
		SpriteGlowFX spriteGlow = imageGlowInst.GetComponent< SpriteGlowFX >();
		spriteGlow.SetPosition( new Vector2( 0f, -7.1f ) );
		spriteGlow.Go( GlowScaleTarget, GlowLifespan );

		yield return new WaitForSeconds( GlowFrequency );
	}

}

}

} // namespace
