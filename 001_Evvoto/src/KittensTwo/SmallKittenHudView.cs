using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo{
/// <summary>
/// Fills a small kitten portrait from kitten info: the optional level text, up to five promotion
/// stars, the evolution frame and the kitten icon. Passing null hides the portrait and its level
/// label. Tapping it dispatches a signal that carries this view.
/// </summary>
public class SmallKittenHudView : InjectedView{

#region properties

[SerializeField] private Image EvolutionLevelImage = null;

public IKittenInfo KittenInfo{ get; set; }
public bool IsBossPortrait{ get; set; }

#endregion

[SerializeField] public bool ShowLevel = false;
[SerializeField] public bool ShowStars = false;

[SerializeField] private BFLabel LevelLabel = null;
[SerializeField] private BFSprite EvolutionLevelFrameSprite = null;
[SerializeField] private BFSprite KittenImage = null;
[SerializeField] private BFSprite Star1Image = null;
[SerializeField] private BFSprite Star2Image = null;
[SerializeField] private BFSprite Star3Image = null;
[SerializeField] private BFSprite Star4Image = null;
[SerializeField] private BFSprite Star5Image = null;

#region dependency

[Inject] public BattleHudSignals.SmallKittenHudInteracts SignalSmallKittenHudInteracts{ get; set; }

#endregion

public void UpdateWithKittenInfo( IKittenInfo k )
{
	BFDebug.AssertNotNull( EvolutionLevelFrameSprite );
	BFDebug.AssertNotNull( Star1Image );
	BFDebug.AssertNotNull( Star2Image );
	BFDebug.AssertNotNull( Star3Image );
	BFDebug.AssertNotNull( Star4Image );
	BFDebug.AssertNotNull( Star5Image );
	
	KittenInfo = k;
	// With null info, only visibility changes; stars, frame and icon keep whatever they showed
	// before.
	if( k == null ){
		Visible = false;
		LevelLabel.Visible = false;
	}else{
		
		LevelLabel.Visible = ShowLevel;
		if( ShowLevel ){
			// Boss portraits get a localised boss prefix before the localised level text.
			string prefix = IsBossPortrait ? Language.Get("kitten.boss") + " " : string.Empty;
			string text = prefix + string.Format( Language.Get( "kitten.level" ), KittenInfo.Level );
			LevelLabel.Text = text;
		}
		
		Visible = true;

		if( ShowStars ){
			string starIconName = "bk_heart_bronze_xs";
			// Star colour changes every five promotion levels: 1 to 5 bronze, 6 to 10 silver, 11
			// and above gold.
			if( KittenInfo.PromotionLevel > 5 ){
				starIconName = "bk_heart_silver_xs";
			}
			if( KittenInfo.PromotionLevel > 10 ){
				starIconName = "bk_heart_gold_xs";
			}
			// Cycles 1 to 5 stars within each colour tier: level 5 gives 5, level 6 gives 1 and
			// level 12 gives 2. Since the result is unsigned, level 0 wraps in the default
			// unchecked context and yields 1.
			uint activeStars = ( KittenInfo.PromotionLevel - 1 ) % 5 + 1;
			// The first star always shows once stars are enabled, and stars beyond the count are
			// hidden without reloading their sprite.
			Star1Image.Visible = true;
			Star1Image.ReloadWithName( starIconName );
			Star2Image.Visible = activeStars > 1;
			Star3Image.Visible = activeStars > 2;
			Star4Image.Visible = activeStars > 3;
			Star5Image.Visible = activeStars > 4;
			if( activeStars > 1 ){ Star2Image.ReloadWithName( starIconName ); }
			if( activeStars > 2 ){ Star3Image.ReloadWithName( starIconName ); }
			if( activeStars > 3 ){ Star4Image.ReloadWithName( starIconName ); }
			if( activeStars > 4 ){ Star5Image.ReloadWithName( starIconName ); }
		}else{
			Star1Image.Visible = false;
			Star2Image.Visible = false;
			Star3Image.Visible = false;
			Star4Image.Visible = false;
			Star5Image.Visible = false;
		}
		EvolutionLevelFrameSprite.ReloadWithName( k.EvolutionLevelFrameName );
		KittenImage.ReloadWithName( k.IconName );
	}
}

private Color EvolutionLevelColor
{
	get {
		switch ( KittenInfo.EvolutionLevel ){
		case 1: return Color.blue;
		case 2: return Color.cyan;
		case 3: return Color.green;
		case 4: return Color.yellow;
		case 5: return Color.magenta;
		case 6: return Color.gray;
		}
		return Color.white;
	}
}

public void OnInteract()
{
	SignalSmallKittenHudInteracts.Dispatch( this );
}

} // class

} // namespace
