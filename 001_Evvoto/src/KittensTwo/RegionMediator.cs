using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Has the region's terrain and nodes loaded for the map, opens the info of an unlocked
	/// location whose node is tapped, and goes home from the map.
	/// </summary>
	public class RegionMediator : EventMediator
	{
		[Inject] public RegionView View { get; set; }
		[Inject] public IWorld World { get; set; }
		[Inject] public RegionSignals.LoadRegionPrefabSignal LoadRegionPrefabSignal { get; set; }
		[Inject] public RegionSignals.NodeTapped NodeTappedSignal { get; set; }
		[Inject] public ScenesSignals.OpenHomeSceneSignal OpenHomeSceneSignal { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			View.OnNodeTappedAction = OnNodeTapped;
			View.OnHomeTappedAction = OnHomeTapped;
			LoadRegionPrefabSignal.Dispatch(View);
		}

		public override void OnRemove()
		{
			View.OnNodeTappedAction = null;
			View.OnHomeTappedAction = null;
			base.OnRemove();
		}

		/// <summary>
		/// Nodes of locations not yet unlocked do nothing.
		/// </summary>
		private void OnNodeTapped(uint locationCode)
		{
			if (World.HasUnlockedLocationWithCode(locationCode))
			{
				NodeTappedSignal.Dispatch(World.LocationWithCode(locationCode).Definition);
			}
		}

		private void OnHomeTapped()
		{
			OpenHomeSceneSignal.Dispatch();
		}
	}
}
