/*
 * Shows the hero's level as "L" plus the number, and shows experience toward the next level as
 * both a progress bar and a text label.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class HeroHudView : InjectedView
    {
		[Inject] public IHero Hero { get; set; }

		[SerializeField] protected BFLabel LevelLabel;

		[SerializeField] protected BFLabel XPLabel;

        [SerializeField] protected ProgressBar ExperiencePB;
        
		public void Initialize()
		{
			UpdateHero();
		}

		public void TearDown ()
		{
		}

		public void UpdateHero ()
		{
			LevelLabel.Text = "L"+Hero.Level;

			// Example: 30 of 120 XP gives a bar at 0.25 and the label "30/120".
			ExperiencePB.CurrentProgress = (float)Hero.XpForNextLevel / (float)Hero.XpNeededForNextLevel;

			XPLabel.Text = string.Format ("{0}/{1}", Hero.XpForNextLevel, Hero.XpNeededForNextLevel);
		}
	}
}
