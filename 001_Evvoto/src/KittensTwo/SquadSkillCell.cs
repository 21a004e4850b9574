/*
 * A table row showing one skill of a kitten: its icon, localized name, description, level, and
 * either an upgrade cost or a max marker. UpdateWithSkill stores the skill, kitten and bank, so it
 * must run before Upgrade, which reads them. Upgrade sends the shared UpgradeSkill signal and
 * pulses the level label if the skill's level has risen by the time dispatch returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class SquadSkillCell : TableViewCell
	{
		[SerializeField]
		private BFImageSpriteLoader ImageAbilityIcon;
		
		[SerializeField]
		private RectTransform PanelA;
		
		[SerializeField]
		private RectTransform PanelB;
		
		[SerializeField]
		private Text NameText;
		
		[SerializeField]
		private Text DescriptionText;
		
		[SerializeField]
		private BFLabel LevelText;
		
		[SerializeField]
		private Text CostText;
		
		[SerializeField]
		private Image CostIcon;
		
		[SerializeField]
		private Text MaxText;
		
		[SerializeField]
		private Image PlusIcon;
		
		[SerializeField]
		private BFButton UpgradeButton;
		
		[Inject]
		public SquadViewSignals.UpgradeSkill UpgradeSkillSignal { get; set; } 
		
		private ISkill Skill { get; set; }
		private IKitten Kitten { get; set; }
		private IBank Bank { get; set; }
		
		public void UpdateWithSkill(ISkill skill, IKitten kitten, IBank bank)
		{
			Kitten = kitten;
			Bank = bank;
			
			Skill = skill;
			ImageAbilityIcon.AssetName = skill.IconName;
			ImageAbilityIcon.ReloadAsset();
			NameText.text = Language.Get("SkillName_" + Skill.Code);
			DescriptionText.text = skill.DescriptionFor(Kitten);
			LevelText.Text = "L" + Skill.Level;
			
			// A skill cannot go above its kitten's level. For example, skill L5 on a level-5
			// kitten shows the max text and disables the button.
			if(Skill.Level >= Kitten.Level)
			{
				CostIcon.gameObject.SetActive(false);
				CostText.gameObject.SetActive(false);
				MaxText.gameObject.SetActive(true);
				PlusIcon.gameObject.SetActive(false);
				UpgradeButton.IsEnabled = false;
			}
			else
			{
				CostIcon.gameObject.SetActive(true);
				CostText.gameObject.SetActive(true);
				MaxText.gameObject.SetActive(false);
				PlusIcon.gameObject.SetActive(true);
				
				// Cost grows linearly with the current skill level: base + level × increment, so a
				// level-0 skill costs only the base.
				uint cost = Constants.Hero.SkillPointsUpgradeBaseCost + (Skill.Level * Constants.Hero.SkillPointsUpgradeIncCost);
				CostText.text = cost.ToString();
				UpgradeButton.IsEnabled = true;
				// The cost text is green when the bank's coins cover the cost and red otherwise;
				// the button stays enabled either way.
				CostText.color = cost <= bank.Coins ? new Color32(81, 173, 0, 255) : new Color32(208, 2, 27, 255);
			}
		}
		
		public void ToggleInfo()
		{
			bool isVisible = PanelA.gameObject.activeSelf;
			
			// PanelB is set to PanelA's old state, so after the call PanelB is always the opposite
			// of PanelA.
			PanelA.gameObject.SetActive(!isVisible);
			PanelB.gameObject.SetActive(isVisible);
		} 
		
		public void Upgrade()
		{
			BFDebug.AssertNotNull(UpgradeSkillSignal);
			uint oldLevel = Skill.Level;
			UpgradeSkillSignal.Dispatch(Skill, Kitten);
			if(oldLevel < Skill.Level)
			{
				LevelText.DoPulseAnimation();
			}
		}
	}
}
