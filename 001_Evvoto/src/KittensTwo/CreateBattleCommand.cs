/*
 * Builds the battle for the current location: three enemy waves from the location definition,
 * added to the battle in order, and a player team made from the hero's adventure team. Every team
 * and battle kitten is resolved from the injection binder, and each battle kitten is initialized
 * from a kitten before it joins a team.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class CreateBattleCommand : Command
    {
        #region Injected properties
        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }

        [Inject]
        public IBattle Battle { get; set; }

        [Inject]
        public IHero Hero { get; set; }

        [Inject]
        public IWorld World { get; set; }
        #endregion

        public override void Execute()
        {
            ILocation currentLocation = World.CurrentLocation;
            // The current location has to exist, since every wave below is read from its
            // definition.
            BFDebug.AssertNotNull(currentLocation);

            LocationDef locationDef = currentLocation.Definition;
            IBattleTeam wave1 = InstantiateTeam(locationDef.Wave1Def);
            IBattleTeam wave2 = InstantiateTeam(locationDef.Wave2Def);
            IBattleTeam wave3 = InstantiateTeam(locationDef.Wave3Def);

            BFDebug.AssertNotNull(wave1);
            BFDebug.AssertNotNull(wave2);
            BFDebug.AssertNotNull(wave3);

            Battle.AddEnemyTeam(wave1);
            Battle.AddEnemyTeam(wave2);
            Battle.AddEnemyTeam(wave3);

            IBattleTeam playerTeam = injectionBinder.GetInstance <IBattleTeam>();

            foreach (Evvoto.KittensTwo.IKitten kitten in Hero.AdventureTeam.AllKittens)
            {
                IBattleKitten bk = injectionBinder.GetInstance<IBattleKitten>();
                bk.InitializeWithKitten(kitten);
                // Front or back row follows the adventure team's own placement for each kitten.
                playerTeam.AddKitten(bk, Hero.AdventureTeam.IsKittenInFront(kitten));
            }

            Battle.PlayerTeam = playerTeam;
        }

        private IBattleTeam InstantiateTeam(TeamDef wave)
        {
            IBattleTeam team = injectionBinder.GetInstance<IBattleTeam>();

            foreach (IKittenInfo kitten in wave.Enemies)
            {
                // Enemies are new kitten entities given the wave's level, evolution and promotion,
                // so the hero's own kittens are not involved.
                Evvoto.KittensTwo.IKitten k = EntitiesFactory.CreateEntity<IKitten, KittenDef>(kitten.Definition);
                k.Level = kitten.Level;
                k.EvolutionLevel = kitten.EvolutionLevel;
                k.PromotionLevel = kitten.PromotionLevel;

                IBattleKitten bk = injectionBinder.GetInstance<IBattleKitten>();
                             
                BFDebug.AssertNotNull(bk);
                bk.InitializeWithKitten(k);
                // Enemy kittens have their ultimate attack enabled for the whole battle.
                bk.IsUltimateAttackEnabledForever = true;

                team.AddKitten(bk, wave.IsKittenInFront(kitten));
            }

            // A wave definition with no enemies fails this assertion.
            BFDebug.Assert(team.Kittens.Count > 0);

            return team;
        }
    }
}
