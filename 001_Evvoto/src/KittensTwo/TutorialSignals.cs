/*
 * Signals for tutorial steps: closing of numbered tutorial screens, check requests for steps 2.1
 * to 2.3, kitten preloading for a location, and forcing the menu open.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
    public static class TutorialSignals
    {
        public class Tutorial_1_1_Closed : Signal {}
        public class Tutorial_1_2_Closed : Signal {}
        public class Tutorial_1_3_Closed : Signal {}
        public class PreloadFirstBattleKittens : Signal<LocationDef>{}

        // loading all kittens
        public class PreloadTestAllKittens : Signal<LocationDef>{}

        public class Check_Tutorial_2_1 : Signal {}
        public class Check_Tutorial_2_2 : Signal {}
        public class Check_Tutorial_2_3 : Signal {}

        public class Tutorial_5_2_Closed : Signal {}

        public class ForceOpenMenu : Signal {}
    }
}
