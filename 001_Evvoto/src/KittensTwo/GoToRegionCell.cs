/*
 * Table cell that names a location, dims itself while the location is locked and, on tap, sends
 * the player there. Tinting is delayed by 0.1 seconds through Unity's Invoke into PostInit, which
 * returns early while World is still unset.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class GoToRegionCell : global::Tacticsoft.TableViewCell
	{
		[SerializeField]
		public BFSprite Icon;
		[SerializeField]
		public BFLabel NameLabel;

		[Inject]
		public RegionSignals.GoToRegion GoToRegionSignal{ get; set;}

		[Inject]
		public IWorld World {get; set;}

		[Inject]
		public IMessagePopup MessagePopup {get; set;}

		private LocationDef Location{ get; set;}

		
		public void Initialize()
		{
			this.Invoke("PostInit", 0.1f);
		}

		public void UpdateWithLocation(LocationDef location)
		{
			this.Location = location;
			NameLabel.Text = this.Location.Name;
			// A reused cell gets a new location here, so its tint is worked out again.
			this.Invoke("PostInit", 0.1f);
		}

		private void PostInit()
		{
			if(World == null) return;

			// A missing location counts as locked. Locked cells get 0.3 image alpha and a label
			// alpha of 100 out of 255; unlocked cells are fully opaque.
			bool unlocked = false;
			if(this.Location != null)
				unlocked = World.HasUnlockedLocationWithCode((uint)this.Location.Code);

			if(!unlocked){
				this.GetComponent<Image>().color = new Color(1,1,1, 0.3f);
				NameLabel.TheLabel.color = new Color32(99,56,0,100);
			}
			else{
				this.GetComponent<Image>().color = new Color(1,1,1,1f);
				NameLabel.TheLabel.color = new Color32(99,56,0,255);
			}


		}

		public void OpenRegion()
		{
			// Travel is dispatched only when the location and its region are unlocked; otherwise the tap
			// does nothing.
			bool regionUnlocked = World.HasUnlockedRegionWithCode((uint)this.Location.RegionDef.Code);
			if(regionUnlocked && World.HasUnlockedLocationWithCode((uint)this.Location.Code))
				this.GoToRegionSignal.Dispatch(this.Location.RegionDef, this.Location);

		}
	}
}
