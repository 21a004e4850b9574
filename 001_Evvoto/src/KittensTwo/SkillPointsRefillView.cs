/*
 * Skill point refill purchase screen. Initialize fills in the product name and the player's
 * current catnip. Confirm pays the imported cost, sets the hero's skill points to the maximum, and
 * closes the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class SkillPointsRefillView : ScreenView
	{
		public SkillPointsRefillView() {}

		[Inject]
		public IBank Bank {get;set;}

		[Inject]
		public IHero Hero {get;set;}
	
		[Inject]
		public IImportedConstants ImportedConstants {get;set;}

		[SerializeField]
		private Text ProductLabel;

		[SerializeField]
		private Text HaveLabel;

		public void Initialize()
		{
			this.ProductLabel.text = Language.Get("SkillPointsRefill");
			// The localized line is used as a format string, with the current catnip as argument
			// 0.
			this.HaveLabel.text = string.Format(Language.Get("PurchaseLine3"), Bank.Catnip);
		}

		public void Confirm()
		{
			// Catnip is spent before the refill and the close. The cost is looked up by key on
			// each Confirm and cast to uint.
			Bank.SpendCatnip((uint)ImportedConstants.ValueAt("SkillPointsRefillCost"));
			Hero.SkillPoints = Constants.Hero.MaxSkillPoints;
			this.Close();
		}

		



	}
}
