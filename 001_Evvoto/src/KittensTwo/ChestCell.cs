/*
 * Shows one chest entry in a table: either the merchant chest (no region) or the chest of one
 * region. UpdateWithStore or UpdateWithRegion sets the name, subtitle and icon. Initialize also
 * picks the icon and, like UpdateWithRegion, schedules PostInit 0.1 s later to fade the cell by
 * the region's unlock state. Open reads the same Region field to send a tap either to the merchant
 * screen or to the region.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ChestCell : Tacticsoft.TableViewCell
	{
		[SerializeField] public BFSprite Icon;
		[SerializeField] public BFLabel NameLabel;
		[SerializeField] public BFLabel RegionLabel;
		
		[Inject] public IScenesNavigator ScenesNavigator { get; set; }
        [Inject] public RegionSignals.GoToRegion GoToRegionSignal { get; set; }
		[Inject] public IWorld World { get; set; }
		[Inject] public IMessagePopup MessagePopup { get; set; }
		
        /// <summary>
        /// Null means the merchant entry; every other method branches on this.
        /// </summary>
        RegionDef Region { get; set; }

        public void Initialize()
        {
            string iconName = (Region == null) ? "chest_merch_1" : "chest_" + Region.RegionNumber;
            Icon.ReloadWithName(iconName);
            
            // Deferred by 0.1 s, so injected World may still be null when PostInit runs; PostInit
            // then leaves the tint untouched.
            Invoke("PostInit", 0.1f);
        }
        
        /// <summary>
        /// Unlike UpdateWithRegion, this schedules no PostInit, so the tint keeps whatever state
        /// the cell had until Initialize or a region update runs.
        /// </summary>
        public void UpdateWithStore()
        {
        	Region = null;
            NameLabel.Text = Language.Get("MerchantTreatChests");
            RegionLabel.Text = Language.Get("Merchant");
            Icon.ReloadWithName("chest_merch_1");
        }
        
        public void UpdateWithRegion(RegionDef region)
        {
        	Region = region;
            NameLabel.Text = Language.Get("Chest_" + Region.RegionNumber);
            RegionLabel.Text = Region.Name;
            Icon.ReloadWithName("chest_" + Region.RegionNumber);
            
            Invoke("PostInit", 0.1f);
        }
        
        void PostInit()
        {
        	if(World == null) return;
        	
        	bool unlocked = false;
        	// The merchant entry counts as unlocked, so it is always drawn at full opacity.
        	if(Region != null) unlocked = World.HasUnlockedRegionWithCode((uint)Region.Code);
        	else unlocked = true;
        	
        	if(!unlocked)
        	{
        		// Locked: the background drops to alpha 0.3 and the name text to alpha 100 of 255;
        		// unlocked restores both to opaque.
        		GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        		NameLabel.TheLabel.color = new Color32(99, 56, 0, 100);
        	}
        	else
        	{
        		GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        		NameLabel.TheLabel.color = new Color32(99, 56, 0, 255);
        	}
        }
        
        public void Open()
        {
        	if(Region == null)
        	{
	    		IScreen screen = ScreenFactory.GetScreen();
	            screen.Open<MerchantView>();
                return;
        	}
        	
			// Tapping a locked region does nothing; no message is shown.
			bool unlocked = World.HasUnlockedRegionWithCode((uint)Region.Code);
			if(unlocked)
			{
	            GoToRegionSignal.Dispatch(Region, Region.FirstLocationWithTreat);
            }
        }
	}
}
