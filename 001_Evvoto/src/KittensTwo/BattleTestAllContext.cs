/*
 * Sets up a battle test scene as a StrangeIoC context. It uses the campaign battle's views,
 * services, camera and light, except that IBattle resolves to BattleTestAll. Launch dispatches
 * BattleTestAllContextStart, which starts the shortened command sequence bound in BindCommands.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using strange.extensions.mediation.api;
using Evvoto.Framework;
namespace Evvoto.KittensTwo {
    /// <summary>
    /// The battle test that runs every unlocked kitten in turn against one enemy (BattleTestAll),
    /// with the views of the battle test scene.
    /// </summary>
    public class BattleTestAllContext : KTContext
    {

        public BattleTestAllContext(MonoBehaviour view)
            : base(view)
		{

		}

		public BattleTestAllContext(MonoBehaviour view, ContextStartupFlags flags)
			: base(view, flags)
		{

		}

        protected override void BindViewsAndMediators(IMediationBinder binder)
        {
            base.BindViewsAndMediators(binder);

            // These are the campaign battle's view bindings without the tutorial views, so no
            // tutorial mediator is made in this scene.
            binder.Bind<BattleView>().To<BattleMediator>();
            binder.Bind<BattleKittenView>().To<BattleKittenMediator>();
            binder.Bind<VictoryView>().To<VictoryMediator>();
            binder.Bind<VictoryKittenView>().To<VictoryKittenMediator>();
            binder.Bind<DefeatedView>().To<DefeatedMediator>();
            binder.Bind<PlayerKittenHudView>().To<PlayerKittenHudMediator>();
            binder.Bind<EnemyKittenHudView>().To<EnemyKittenHudMediator>();
            binder.Bind<PauseView>().To<PauseMediator>();
            binder.Bind<BattleKittenEffectsDisplay>().To<BattleKittenEffectsDisplayMediator>();
            binder.Bind<HeartSpawner>().To<HeartSpawnerMediator>();


        }

        protected override void BindInjections(IInjectionBinder binder)
        {
            base.BindInjections(binder);

            // Every request for IBattle in this context gets the one BattleTestAll instance; the
            // other services are bound as in the campaign battle.
            binder.Bind<IBattle>().To<BattleTestAll>().ToSingleton();
            binder.Bind<IBattleStats>().To<BattleStats>().ToSingleton();
            binder.Bind<IBattleKitten>().To<BattleKitten>();
            binder.Bind<IBattleTeam>().To<BattleTeam>();
            binder.Bind<IBattleKittenPassiveEffectFactory>().To<BattleKittenPassiveEffectFactory>().ToSingleton();


            // As in the campaign battle, the scene needs a MainCamera with a BattleCam and an
            // active SceneLight under RootGameObject, or these lines throw or assert.
            BattleCam battleCam = Camera.main.gameObject.GetComponent<BattleCam>();
            BFDebug.AssertNotNull(battleCam);
            binder.Bind<IBattleCam>().ToValue(battleCam);

            SceneLight sceneLight = RootGameObject.GetComponentInChildren<SceneLight>();
            BFDebug.AssertNotNull(sceneLight);
            binder.Bind<ISceneLight>().ToValue(sceneLight);

        }

        protected override void BindCommands(ICommandBinder binder)
        {
            // The start signal's three commands run InSequence, so the battle starts only after
            // the stats and FX pool exist; BattleTestAll builds its own teams.
            base.BindCommands(binder);

            binder.Bind<ApplicationSignals.BattleTestAllContextStart>()
                .To<CreateBattleStatsCommand>()
                .To<CreateFXPoolCommand>()
                .To<StartBattleCommand>()
                .InSequence();

            // Of the battle signals only BattleDefeatClosed is bound in this method. BattleWon,
            // BattleLost and the chest and results signals get no command here.
            binder.Bind<BattleSignals.BattleDefeatClosed>().To<GoToPreviousSceneCommand>();
        }


        public override void Launch()
        {
            base.Launch();

            // This dispatch comes after base.Launch so the bindings exist; it starts the
            // three-command start sequence.
            ApplicationSignals.BattleTestAllContextStart a = injectionBinder.GetInstance<ApplicationSignals.BattleTestAllContextStart>();
            a.Dispatch();
        }

	}

}
