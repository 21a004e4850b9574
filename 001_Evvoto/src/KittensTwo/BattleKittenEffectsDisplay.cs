/*
 * Shows a row of status-effect icons floating above one battle kitten on the UI canvas. Each icon
 * fades in while shrinking from 60 to 20 units and may spin; the display keeps the icons in a
 * list, slides each one to its centred slot whenever the list changes, and every frame moves one
 * shared parent panel to the kitten's projected screen position. Initialize must run before icons
 * are added, and InitializeAfterBattleStarted must run before any icon is parented or positioned,
 * since it creates the panel and caches the canvas.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo{

public class BattleKittenEffectIcon : InjectedView {

#region Fields

/// <summary>
/// Serves both as the gap between icon slots and as the final icon width and height, because FadeIn
/// shrinks each icon to this value.
/// </summary>
private const float IconSpacing = 20f;
public float RotationSpeed;

#endregion

#region Properties

public IBattleKittenEffect Effect{ get; set; }
public float XPos{ get; set; }
private RectTransform RectTransform{ get; set; }
private UnityEngine.UI.Image Image{ get; set; }

#endregion

/// <summary>
/// Call after the icon is parented, as the display does; the components must be cached here before
/// UpdateAlpha touches Image.
/// </summary>
public void Initiate()
{
	RectTransform = GetComponent<RectTransform>();
	Image = GetComponent<UnityEngine.UI.Image>();

	UpdateAlpha( 0 );
	StartCoroutine( FadeIn() );
	if( RotationSpeed != 0 ){
		StartCoroutine( Rotate( RotationSpeed ) );
	}
}

private IEnumerator FadeIn()
{
	float fadeDuration = 0.2f;
	float initialScale = 60f;
	float targetScale = IconSpacing;
	// The alpha and size tweens run side by side over the same 0.2 seconds; after the wait both
	// values are set to their end points, so the icon finishes fully opaque at 20 by 20.
	LeanTween.value( gameObject, 0f, 1f, fadeDuration ).setEase( LeanTweenType.linear ).setOnUpdate( (float val )=>{ UpdateAlpha( val ); } );
	LeanTween.value( gameObject, initialScale, targetScale, fadeDuration ).setEase( LeanTweenType.linear ).setOnUpdate( (float val )=>{ UpdateScale( val ); } );
	yield return new WaitForSeconds( fadeDuration );
	UpdateAlpha( 1 );
	UpdateScale( targetScale );
}

private void UpdateAlpha(float alpha)
{
	Image.color = new Color( 1f, 1f, 1f, alpha );
}

private void UpdateScale(float scale)
{
	RectTransform.sizeDelta = new Vector2( scale, scale );
}

public void UpdateXOffset( int i, int iconTotal)
{
	float tot = iconTotal;
	float XPosBefore = XPos;
	// Centres the row on zero: with 3 icons, slot 0 gives 0 - 30 + 10 = -20, slot 1 gives 0 and
	// slot 2 gives 20.
	float XPosAfter = IconSpacing * (float)i - ( tot * IconSpacing ) * 0.5f + 10; 
	// The slide always starts from XPos, and the icon jumps there before easing to its new slot
	// over 0.4 seconds.
	RectTransform.anchoredPosition = new Vector2( XPosBefore, 0f );
	LeanTween.value( gameObject, XPosBefore, XPosAfter, 0.4f ).setEase( LeanTweenType.easeOutExpo ).setOnUpdate( (float val )=>{ 
		RectTransform.anchoredPosition = new Vector2( val , 0f );
	} );
}

/// <summary>
/// Keeps the angle within 0 to 360 so it never grows without bound; a negative speed turns the icon
/// the other way, and the loop runs for as long as the coroutine lives.
/// </summary>
private IEnumerator Rotate( float rotationSpeed )
{
	float rotCurrent = 0;
	while( true ){
		rotCurrent += Time.deltaTime * rotationSpeed;
		if( rotCurrent >= 360 ){
			rotCurrent -= 360;
		}else if( rotCurrent < 0 ){
			rotCurrent += 360;
		}
		RectTransform.localEulerAngles = new Vector3( 0, 0, rotCurrent );
		yield return null;
	}
}

}

public class BattleKittenEffectsDisplay : InjectedView {

#region Properties

private List<BattleKittenEffectIcon> Icons{ get; set; }
public IBattleKittenView KittenView{ get; set; }
private Vector3 KittenOffset{ get; set; }

private IBattleCam Cam{ get { return KittenView.BattleView.Cam; } }
private RectTransform CanvasRect{ get; set; }
private RectTransform ParentPanel{ get; set; }

public IBattleKitten Kitten{ get { return KittenView != null ? KittenView.Kitten : null; } }

#endregion

public void Initialize()
{
	KittenView = GetComponent<BattleKittenView>();
	Icons = new List<BattleKittenEffectIcon>();
	BFDebug.AssertNotNull( KittenView );
	Icons = new List<BattleKittenEffectIcon>();
}

/// <summary>
/// The invisible panel is the common parent of all icons, so moving it once per frame moves the
/// whole row; the offset lifts the row 11.25 world units above the kitten.
/// </summary>
public void InitializeAfterBattleStarted()
{
	CanvasRect = KittenView.BattleView.TheCanvasRect;
	string path = Path.ForUIPrefab( "Invisible Panel" );
	GameObject obj = GameObjectsFactory.InstantiatePrefab( path );
	obj.transform.SetParent( CanvasRect.transform );
	obj.transform.localScale = new Vector3( 1f, 1f, 1f );
	ParentPanel = obj.GetComponent<RectTransform>();
	KittenOffset = Vector3.up * 11.25f;
}

/// <summary>
/// Leaves Icons null, so Initialize must run again before any icon is added.
/// </summary>
public void TearDown()
{
	foreach( BattleKittenEffectIcon icon in Icons ){
		Destroy( icon.gameObject );
	}
	Icons = null;
}

protected override void Update()
{
	base.Update ();
	// Icons are repositioned only after the kitten has started battle.
	if( Kitten != null && Kitten.HasStartedBattle ){
		UpdatePositionOfAllIcons();
	}
}

/// <summary>
/// The icon joins the list before the slots are recomputed, so the count already includes it and
/// every icon shifts to make room.
/// </summary>
public void AddEffectIcon( BattleKittenEffectIcon icon )
{
	Icons.Add( icon );
	icon.transform.SetParent( ParentPanel.transform );
	icon.transform.localScale = new Vector3( 1f, 1f, 1f );
	icon.Initiate();
	UpdateXOffsetOfAllIcons();
	UpdatePositionOfAllIcons();
}

public void RemoveIconForEffect( IBattleKittenEffect effect )
{
	// Matches the icon by its effect reference; the remaining icons then slide together to close
	// the gap.
	BattleKittenEffectIcon iconForEffect = Icons.Find( i => i.Effect == effect );
	BFDebug.AssertNotNull( iconForEffect );
	Destroy( iconForEffect.gameObject );
	Icons.Remove( iconForEffect );
	UpdateXOffsetOfAllIcons();
}

private void UpdateXOffsetOfAllIcons()
{
	int i = 0;
	
	// Slot order follows list order, so the oldest icon sits leftmost.
	foreach( BattleKittenEffectIcon icon in Icons ){
		icon.UpdateXOffset( i, Icons.Count );
		i++;
	}
}

public void UpdatePositionOfAllIcons()
{
	Vector2 pos = WorldToCanvasPoint( KittenView.Position + KittenOffset );
	ParentPanel.anchoredPosition = pos;
}

private Vector2 WorldToCanvasPoint( Vector3 pos )
{
	Vector2 screenPosition = Vector2.zero;

	Vector2 viewportPosition = Cam.GetViewportPoint( pos );
	// Scales the 0 to 1 viewport point to canvas units and moves the origin to the canvas centre;
	// on an 800-wide canvas, viewport x 0.75 gives 600 - 400 = 200.
	screenPosition = new Vector2(((viewportPosition.x * CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x * 0.5f)),((viewportPosition.y * CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y * 0.5f)));

	return screenPosition;
}

} // class

} // namespace
