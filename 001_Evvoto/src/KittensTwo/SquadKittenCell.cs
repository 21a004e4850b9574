/*
 * Renders one kitten entry in the squad list and decides whether it gets an attention icon.
 * UpdateWithKitten looks up the definition among the hero's unlocked kittens. Unlocked kittens
 * show stars, plus an exclamation icon when an evolution or promotion is within reach. Locked
 * kittens show treat progress toward unlocking, with a lock or exclamation icon. The upgrade
 * checks read the Inventory stored by UpdateWithKitten, so they depend on it having run.
 */
using System.Collections.Generic;
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
	public class SquadKittenCell : TableViewCell
	{
		[SerializeField]
		protected SmallKittenHudView KittenHudView;
		[SerializeField]
		protected Text Treats;
		[SerializeField]
		protected BFSprite StatusIcon;
		[SerializeField]
		protected ProgressBar UnlockPB;
		[SerializeField]
		protected Image SelectedBG;

		private KittenDef Kitten { get; set; }
		private IInventory Inventory { get; set; }
		public void UpdateWithKitten(
			KittenDef k,
			IInventory inventory,
			IHero hero,
			bool selected)
		{
			this.SelectedBG.gameObject.SetActive(selected);
			// Stored before the checks below, because they read this.Inventory rather than the
			// parameter.
			this.Inventory = inventory;
			this.Kitten = k;
			// Matches by definition Code. A null result means the kitten is not unlocked and
			// selects the locked branch.
			IKitten kitten = hero.UnlockedKittens.Find(unlocked => unlocked.Definition.Code == k.Code);
			if (kitten != null)
			{
				this.KittenHudView.ShowStars = true;
				this.KittenHudView.UpdateWithKittenInfo(kitten);
				this.UnlockPB.gameObject.SetActive(false);
				this.Treats.gameObject.SetActive(false);

				if (CanUpgradeEvolutionOfKitten(kitten) || CanUpgradePromotionOfKitten(kitten))
				{
					this.StatusIcon.gameObject.SetActive (true);
					StatusIcon.ReloadWithName("bk_icon_exclaim");
					this.StatusIcon.GetComponent<PulseAnimation> ().enabled = true;
				}
				else
				{
					this.StatusIcon.gameObject.SetActive (false);
				}

			}
			else
			{
				this.UnlockPB.gameObject.SetActive(true);
				this.StatusIcon.gameObject.SetActive(true);
				// Locked kittens have no IKitten, so the HUD gets an Enemy built from the
				// definition and its rarity, with stars hidden.
				var info = new Enemy(k, 1, (uint)k.Rarity, 1);
				this.KittenHudView.ShowStars = false;
				this.KittenHudView.UpdateWithKittenInfo(info);
				var treatsToUnlock = (int)this.Kitten.TreatsForUnlock;
				// Treats are clamped to the requirement. Needing 10 with 14 owned gives 10, a full
				// bar and the exclamation icon. With 3 owned, the label reads "3/10", the bar is
				// at 0.3 and the lock icon shows.
				var currentTreats = Mathf.Min(treatsToUnlock, (int)inventory.NumberOfTreatsForKitten(this.Kitten));
				this.UnlockPB.NonAnimatedCurrentProgress = (float)currentTreats / (float)treatsToUnlock;
				if (currentTreats < treatsToUnlock)
				{
					Treats.text = currentTreats + "/" + treatsToUnlock;
				}
				// The count text is written only while it is visible; once the cap is reached, the
				// label is hidden instead.
				this.Treats.gameObject.SetActive(currentTreats < treatsToUnlock);
				if (currentTreats == treatsToUnlock)
				{
					StatusIcon.ReloadWithName("bk_icon_exclaim");
					this.StatusIcon.GetComponent<PulseAnimation> ().enabled = true;
				}
				else
				{
					StatusIcon.ReloadWithName("bk_icon_lock_sm");
					this.StatusIcon.GetComponent<PulseAnimation> ().enabled = false;
				}
			}
		}

		/// <summary>
		/// True while the kitten is below the maximum evolution and owns at least
		/// TreatsForNextEvolution treats for itself; an exactly equal count qualifies.
		/// </summary>
		private bool CanUpgradeEvolutionOfKitten(IKitten kitten)
		{
			var isBelowMaxEvolution = kitten.EvolutionLevel < Constants.Kitten.MaxEvolutionLevel;
			var hasTreats = !(Inventory.NumberOfTreatsForKitten(kitten.Definition) < kitten.TreatsForNextEvolution);

			return isBelowMaxEvolution && hasTreats;
		}

		/// <summary>
		/// True when the kitten is below the maximum promotion and either already holds the
		/// required armors or passes MissingArmorsOnInventoryFor. The second check runs only when
		/// the first is false.
		/// </summary>
		private bool CanUpgradePromotionOfKitten(IKitten kitten)
		{
			var isBelowMaxPromotion = kitten.PromotionLevel < Constants.Kitten.MaxPromotionLevel;

			return isBelowMaxPromotion && (kitten.HasArmorsNecessaryForPromotionUpgrade || MissingArmorsOnInventoryFor(kitten));
		}

		/// <summary>
		/// Returns false if any of the five required armors needs a higher kitten level. Otherwise
		/// it returns true, unless crafting the armors missing from both the slots and the
		/// inventory would need more of some ingredient than the inventory holds.
		/// </summary>
		private bool MissingArmorsOnInventoryFor(IKitten kitten)
		{
			var armor1 = kitten.ArmorAt(0);
			var armor2 = kitten.ArmorAt(1);
			var armor3 = kitten.ArmorAt(2);
			var armor4 = kitten.ArmorAt(3);
			var armor5 = kitten.ArmorAt(4);
			
			var requiredArmor1 = kitten.CurrentPromotionDef.Armor1Def;
			var requiredArmor2 = kitten.CurrentPromotionDef.Armor2Def;
			var requiredArmor3 = kitten.CurrentPromotionDef.Armor3Def;
			var requiredArmor4 = kitten.CurrentPromotionDef.Armor4Def;
			var requiredArmor5 = kitten.CurrentPromotionDef.Armor5Def;
			
			if (requiredArmor1.RequiredLevel > kitten.Level ||
			    requiredArmor2.RequiredLevel > kitten.Level ||
			    requiredArmor3.RequiredLevel > kitten.Level ||
			    requiredArmor4.RequiredLevel > kitten.Level ||
			    requiredArmor5.RequiredLevel > kitten.Level)
			{
				return false;
			}

			// Keyed by ArmorDef, so one definition required by several empty slots is counted once
			// per slot. For example, empty slots 2 and 4 needing the same definition give a count
			// of 2.
			var missingArmorsDefs = new Dictionary<ArmorDef, uint>();

			if (armor1 == null)
			{
				missingArmorsDefs[requiredArmor1] = 1;
			}
			
			if (armor2 == null)
			{
				if (missingArmorsDefs.ContainsKey(requiredArmor2))
				{
					missingArmorsDefs[requiredArmor2]++;
				}
				else
				{
					missingArmorsDefs[requiredArmor2] = 1;
				}
			}
			
			if (armor3 == null)
			{
				if (missingArmorsDefs.ContainsKey(requiredArmor3))
				{
					missingArmorsDefs[requiredArmor3]++;
				}
				else
				{
					missingArmorsDefs[requiredArmor3] = 1;
				}
			}

			if (armor4 == null)
			{
				if (missingArmorsDefs.ContainsKey(requiredArmor4))
				{
					missingArmorsDefs[requiredArmor4]++;
				}
				else
				{
					missingArmorsDefs[requiredArmor4] = 1;
				}
			}

			if (armor5 == null)
			{
				if (missingArmorsDefs.ContainsKey(requiredArmor5))
				{
					missingArmorsDefs[requiredArmor5]++;
				}
				else
				{
					missingArmorsDefs[requiredArmor5] = 1;
				}
			}
			
			var hasEnoughIngredients = true;
			
			var missingArmors = new List<ArmorDef>();

			foreach (var def in missingArmorsDefs.Keys)
			{
				// The uint difference is cast to int. In the default unchecked context, a surplus
				// (need 1, own 3) becomes -2 and adds nothing.
				var missing = (int)(missingArmorsDefs[def] - Inventory.NumberOfArmors(def));
				if (missing > 0)
				{
					// Each armor still to be crafted is listed once per copy, so its ingredients
					// are added per copy below.
					for (int i = 0; i < missing; i++)
						missingArmors.Add(def);
				}
			}
			
			var ingredientsMissing = new Dictionary<IngredientDef, uint>();
			
			foreach (var def in missingArmors)
			{
				// Only ingredient entries whose CraftIngredientN value is above zero count.
				// Quantities for the same ingredient add up across armors; for example, two copies
				// each needing 3 give 6.
				if (def.CraftIngredient1 > 0)
				{
					if(ingredientsMissing.ContainsKey(def.CraftIngredient1Def))
					{
						ingredientsMissing[def.CraftIngredient1Def] += def.CraftIngredient1Qtty;
					}
					else
					{
						ingredientsMissing[def.CraftIngredient1Def] = def.CraftIngredient1Qtty;
					}
				}
				
				if (def.CraftIngredient2 > 0)
				{
					if(ingredientsMissing.ContainsKey(def.CraftIngredient2Def))
					{
						ingredientsMissing[def.CraftIngredient2Def] += def.CraftIngredient2Qtty;
					}
					else
					{
						ingredientsMissing[def.CraftIngredient2Def] = def.CraftIngredient2Qtty;
					}
				}
				
				if (def.CraftIngredient3 > 0)
				{
					if(ingredientsMissing.ContainsKey(def.CraftIngredient3Def))
					{
						ingredientsMissing[def.CraftIngredient3Def] += def.CraftIngredient3Qtty;
					}
					else
					{
						ingredientsMissing[def.CraftIngredient3Def] = def.CraftIngredient3Qtty;
					}
				}
			}
			
			// Stops at the first ingredient the inventory cannot cover. With nothing to craft, the
			// loops are empty and the result stays true.
			foreach (var def in ingredientsMissing.Keys)
			{
				if (ingredientsMissing[def] > Inventory.NumberOfIngredients(def))
				{
					hasEnoughIngredients = false;
					break;
				}
			}
			
			return hasEnoughIngredients;
		}
	}
}
