/*
 * Handles taps on small kitten HUD entries while the adventure team is being set up. Each tap
 * toggles that kitten's membership in Hero.AdventureTeam, and then the view is told to refresh.
 * The listener is added on register and removed on remove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ConfigureTeamMediator : EventMediator
    {
        //Injected
        [Inject]
        public IHero Hero { get; set; }
        [Inject]
        public ConfigureTeamView View { get; set; }
        [Inject]
        public BattleHudSignals.SmallKittenHudInteracts SignalHudInteraction { get; set; }
      
        public override void OnRegister()
        {
            base.OnRegister();
            SignalHudInteraction.AddListener(OnInteract);
            View.Initialize();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            SignalHudInteraction.RemoveListener(OnInteract);
        }

        public void OnInteract(SmallKittenHudView smallKittenHudView)
        {
            // The HUD entry identifies the kitten only by its info, so the matching IKitten is
            // looked up below.
            IKittenInfo info = smallKittenHudView.KittenInfo;

            // A tapped kitten already in the team is taken out. Otherwise it is added only while
            // the team has room.
            if (Hero.AdventureTeam.HasKittenWithInfo(info))
            {
                Hero.AdventureTeam.RemoveKittenWithInfo(info);
            }
            else if (!Hero.AdventureTeam.IsFull)
            {
                // Finds the first unlocked kitten carrying this info; the assert below expects one
                // to exist.
                IKitten kitten = Hero.UnlockedKittens.Find(delegate(IKitten kitten_) { return kitten_.HasInfo(info); });
                
                BFDebug.AssertNotNull(kitten);

                Hero.AdventureTeam.AddKitten(kitten);
            }

            // Runs after every tap, including when the team is full and nothing changed.
            View.TeamUpdated();
        }
    }
}
