/*
 * Signals for the region map, grouped by panel. The location info and team configuration panels
 * each report opening, closing and their button taps. The outer class covers navigation, node taps
 * and prefab loading.
 */
using Evvoto.Framework;
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
    public static class RegionSignals
    {
        public static class LocationInfo
        {
            public class ConfigureTeamButtonTapped : Signal<LocationInfoView> {}
            public class Closed : Signal<LocationDef> {}
            public class Opened : Signal<LocationDef> {}
        }

        public static class ConfigureTeam
        {
            public class PlayButtonTapped : Signal {}
            public class Closed : Signal {}
            public class Opened : Signal {}
        }

        public class LoadRegionPrefabSignal : Signal<RegionView> {}
        /// <summary>
        /// Carries both the destination region and the location within it.
        /// </summary>
        public class GoToRegion : Signal<RegionDef, LocationDef> {}

        public class OpenLocationInfo : Signal<LocationDef> {}
        public class NodeTapped : Signal<LocationDef> {}

        public class CheckHeroLeveledUpFinished : Signal{}
    }
}
