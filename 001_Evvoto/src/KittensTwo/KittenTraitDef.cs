/*
 * Describes a kitten trait loaded from definitions and derives its icon sprite name and display
 * color from its Code, which sits just above 50000.
 */
using System;
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo {
    public class KittenTraitDef : GameEntityDef {

        [SerializedBasicType]
        public String Name { get; private set; }

		public String IconName {
			get {
				// Subtracts 50000 and pads to two digits: Code 50004 gives "trait_04" and Code
				// 50012 gives "trait_12".
				return "trait_" + (Code - 50000).ToString("00");
			}
		}

		public Color Color {
			get {
				// Codes outside 50001 to 50012 stay white, and each Color32 value converts to
				// Color when it is assigned.
				Color cl = Color.white;
				switch( Code ) {
				case 50001:
					cl = new Color32(70, 153, 58, 255);
					break;
				case 50002:
					cl = new Color32(64,172,250, 255);
					break;
				case 50003:
					cl = new Color32(101,49,160, 255);
					break;
				case 50004:
					cl = new Color32(155,204,37, 255);
					break;
				case 50005:
					cl = new Color32(174,174,174, 255);
					break;
				case 50006:
					cl = new Color32(58,126,250, 255);
					break;
				case 50007:
					cl = new Color32(183,140,67, 255);
					break;
				case 50008:
					cl = new Color32(226,62,62, 255);
					break;
				case 50009:
					cl = new Color32(253,224,50, 255);
					break;
				case 50010:
					cl = new Color32(230,127,219, 255);
					break;
				case 50011:
					cl = new Color32(127,22,22, 255);
					break;
				case 50012:
					cl = new Color32(232,127,40, 255);
					break;
				}
				return cl;
			}
		}
    }
}
