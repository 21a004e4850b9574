/*
 * Sets up a test battle from kitten codes injected by name: one enemy wave and a player team of up
 * to four kittens each. It then makes a fixed location current, adding it to the world first if it
 * is not yet unlocked. Every kitten gets level 21, evolution 1 and promotion 1.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Evvoto.Framework;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class CreateBattleTestCommand : Command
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


        /// <summary>
        /// The named bindings PlayerK1 to PlayerK4 and EnemyK1 to EnemyK4 hold kitten definition
        /// codes; a 0 leaves that slot empty.
        /// </summary>
        [Inject("PlayerK1")]
        public int PlayerK1 { get; set; }
        [Inject("PlayerK2")]
        public int PlayerK2 { get; set; }
        [Inject("PlayerK3")]
        public int PlayerK3 { get; set; }
        [Inject("PlayerK4")]
        public int PlayerK4 { get; set; }
        [Inject("EnemyK1")]
        public int EnemyK1 { get; set; }
        [Inject("EnemyK2")]
        public int EnemyK2 { get; set; }
        [Inject("EnemyK3")]
        public int EnemyK3 { get; set; }
        [Inject("EnemyK4")]
        public int EnemyK4 { get; set; }
        #endregion

        public override void Execute()
        {
            IBattleTeam wave1 = InstantiateEnemyTeam();
            Battle.AddEnemyTeam(wave1);

            Battle.PlayerTeam = InstantiatePlayerTeam();

            ILocation c = EntitiesFactory.CreateEntity<ILocation, LocationDef>(70006);

            // Adding the location only when it is not yet unlocked keeps the world from holding it
            // twice when the test runs again.
            if(!World.HasUnlockedLocationWithCode((uint)c.Code))
                World.AddLocation(c);

            World.CurrentLocation = c;
        }

        private IBattleTeam InstantiateEnemyTeam()
        {
            IBattleTeam team = injectionBinder.GetInstance<IBattleTeam>();

            CreateBattleKittenInTeam(EnemyK1, 21, 1, 1, team, true, false);
            CreateBattleKittenInTeam(EnemyK2, 21, 1, 1, team, true, false);
            // The third and fourth enemies go in the front row, the first two in the back.
            CreateBattleKittenInTeam(EnemyK3, 21, 1, 1, team, true, true);
            CreateBattleKittenInTeam(EnemyK4, 21, 1, 1, team, true, true);

            BFDebug.Assert(team.Kittens.Count > 0);

            return team;
        }

        private IBattleTeam InstantiatePlayerTeam()
        {
            IBattleTeam team = injectionBinder.GetInstance<IBattleTeam>();

            // Player kittens get no forced ultimate, unlike the enemy team.
            CreateBattleKittenInTeam(PlayerK1, 21, 1, 1, team, false, false);
            CreateBattleKittenInTeam(PlayerK2, 21, 1, 1, team, false, false);
            CreateBattleKittenInTeam(PlayerK3, 21, 1, 1, team, false, true);
            CreateBattleKittenInTeam(PlayerK4, 21, 1, 1, team, false, true);

            BFDebug.Assert(team.Kittens.Count > 0);

            return team;
        }

		/// <summary>
		/// Creates one kitten from its definition code, wraps it in a battle kitten and adds it to
		/// the team. A code of 0 adds nothing, so if all four codes of a team are 0 that team stays
		/// empty and its assertion fails.
		/// </summary>
		private void CreateBattleKittenInTeam(int kittenCode, uint kittenLevel, uint kittenEvolution, uint kittenPromotion, IBattleTeam team, bool autoUltimate, bool isFrontRow = false)
        {
            if (kittenCode != 0)
            {
                IKitten k = EntitiesFactory.CreateEntity<IKitten, KittenDef>(kittenCode);
                k.Level = kittenLevel;
                k.EvolutionLevel = kittenEvolution;
                k.PromotionLevel = kittenPromotion;

                IBattleKitten bk = injectionBinder.GetInstance<IBattleKitten>();

                BFDebug.AssertNotNull(bk);
                bk.InitializeWithKitten(k);
                if (autoUltimate)
                {
                    bk.IsUltimateAttackEnabledForever = true;
                }

                team.AddKitten(bk, isFrontRow);
            }
        }
    }
}
