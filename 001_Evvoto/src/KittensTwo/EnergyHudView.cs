/*
 * Draws the hero's energy on the HUD every frame. The label shows current over maximum, for
 * example "7/10". While energy is below the maximum, a countdown to the next point is shown with
 * its background, built by appending through AppendFormatHHMMSS. At or above the maximum, both the
 * countdown and its background are hidden. Tapping the energy dispatches EnergyNeeded.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class EnergyHudView : InjectedView
    {
		[SerializeField] BFLabel EnergyLabel;
        [SerializeField] BFLabel TimeLabel;
        [SerializeField] BFSprite TimeBG;

		[Inject] public IHero Hero { get; set; }

        [Inject] public MerchantSignals.EnergyNeeded EnergyNeededSignal { get; set; }
        
		public void EnergyTapped()
		{
			EnergyNeededSignal.Dispatch ();
		}

        protected override void Update()
        {
            base.Update();

            BFDebug.AssertNotNull(Hero);
            BFDebug.AssertNotNull(EnergyLabel);
            BFDebug.AssertNotNull(TimeLabel);
            BFDebug.AssertNotNull(TimeBG);

            EnergyLabel.Text = Hero.Energy + "/" + Hero.MaxEnergy;

            bool isFull = Hero.Energy >= Hero.MaxEnergy;
            TimeLabel.Visible = !isFull;
            TimeBG.Visible = !isFull;

            if(!isFull)
            {
                uint secondsUntilNextEnergyPoint = Hero.SecondsUntilNextEnergyPoint;
                TimeLabel.Text = "+1 in: ".AppendFormatHHMMSS(secondsUntilNextEnergyPoint);
            }
        }
	}
}
