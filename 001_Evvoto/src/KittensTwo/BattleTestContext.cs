/*
 * Sets up the StrangeIoC context for the battle test scene on top of the bindings KTContext
 * already makes. It maps battle views to mediators and binds the battle models, the scene camera
 * and light, and the battle, view and HUD signals. It also chains commands that run the battle's
 * outcomes. Launch dispatches BattleTestContextStart, which creates the test battle, its stats and
 * the FX pool, then starts the battle in that order. A win tries to open a treat chest, then shows
 * results, processes the win and returns to the previous scene. A loss saves the game, shows the
 * defeat screen and returns to the previous scene when that screen closes.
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
    public class BattleTestContext : KTContext
    {

        public BattleTestContext(MonoBehaviour view)
            : base(view)
		{

		}

		public BattleTestContext(MonoBehaviour view, ContextStartupFlags flags)
			: base(view, flags)
		{

		}

        /// <summary>
        /// Each call to a base binding method comes before the local bindings, so mappings shared
        /// from KTContext stay in place.
        /// </summary>
        protected override void BindViewsAndMediators(IMediationBinder binder)
        {
            base.BindViewsAndMediators(binder);

            // When one of these views is registered with the context, StrangeIoC creates the
            // paired mediator and attaches it.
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

            // One Battle and one BattleStats are shared across the context. IBattleKitten and
            // IBattleTeam have no ToSingleton, so each injection gets a new instance.
            binder.Bind<IBattle>().To<Battle>().ToSingleton();
            binder.Bind<IBattleStats>().To<BattleStats>().ToSingleton();
            binder.Bind<IBattleKitten>().To<BattleKitten>();
            binder.Bind<IBattleTeam>().To<BattleTeam>();
            binder.Bind<IBattleKittenPassiveEffectFactory>().To<BattleKittenPassiveEffectFactory>().ToSingleton();


            // Camera.main must exist and carry a BattleCam when bindings run. ToValue then hands
            // that same scene component to every IBattleCam injection.
            BattleCam battleCam = Camera.main.gameObject.GetComponent<BattleCam>();
            BFDebug.AssertNotNull(battleCam);
            binder.Bind<IBattleCam>().ToValue(battleCam);

            // Unity returns the first active SceneLight found on the context's root object or its
            // children.
            SceneLight sceneLight = RootGameObject.GetComponentInChildren<SceneLight>();
            BFDebug.AssertNotNull(sceneLight);
            binder.Bind<ISceneLight>().ToValue(sceneLight);

        }

        protected override void BindNonCommandSignals(IInjectionBinder binder)
        {
            base.BindNonCommandSignals(binder);

            // Signals are singletons so the code that dispatches a signal and its listeners get
            // the same instance. Otherwise listeners would never hear the dispatch.
            binder.Bind<BattleSignals.BattleStarted>().ToSingleton();
            binder.Bind<BattleSignals.BattleWaveFinished>().ToSingleton();
            binder.Bind<BattleSignals.BattleHasKittenReadyToAttack>().ToSingleton();
            binder.Bind<BattleSignals.BattleOpenChestSucceeded>().ToSingleton();

            binder.Bind<BattleSignals.KittenReceivedAttack>().ToSingleton();
            binder.Bind<BattleSignals.KittenHealed>().ToSingleton();
            binder.Bind<BattleSignals.KittenDamaged>().ToSingleton();

            binder.Bind<BattleSignals.KittenPerformedBasicAttack>().ToSingleton();
            binder.Bind<BattleSignals.KittenPerformedSpecialAttack>().ToSingleton();
            binder.Bind<BattleSignals.KittenPerformedUltimateAttack>().ToSingleton();

            binder.Bind<BattleSignals.KittenComeback>().ToSingleton();
            binder.Bind<BattleSignals.KittenHitPointsUpdated>().ToSingleton();
            binder.Bind<BattleSignals.KittenEnergyUpdated>().ToSingleton();

            binder.Bind<BattleSignals.KittenEffectRemoved>().ToSingleton();
            binder.Bind<BattleSignals.KittenEffectAdded>().ToSingleton();

            binder.Bind<BattleViewSignals.BattleFinishedIntro>().ToSingleton();
            binder.Bind<BattleViewSignals.BattleKittenViewReturnedToIdle>().ToSingleton();
            binder.Bind<BattleViewSignals.BattleKittenViewDied>().ToSingleton();
            binder.Bind<BattleViewSignals.HeartPickedUp>().ToSingleton();

            binder.Bind<BattleHudSignals.EnemyKittenHudRemoved>().ToSingleton();
            binder.Bind<BattleHudSignals.HudTriggersTarget>().ToSingleton();
            binder.Bind<BattleHudSignals.HudTriggersUltimate>().ToSingleton();

            binder.Bind<BattleSignals.KittenDidDamage>().ToSingleton();
            binder.Bind<BattleSignals.KittenDied>().ToSingleton();

        }

        protected override void BindCommands(ICommandBinder binder)
        {
            base.BindCommands(binder);

            // debug

            binder.Bind<ApplicationSignals.BattleTestContextStart>()
                .To<CreateBattleTestCommand>()
                .To<CreateBattleStatsCommand>()
                .To<CreateFXPoolCommand>()
                .To<StartBattleCommand>()
                .InSequence();

            binder.Bind<BattleSignals.BattleWon>().To<TryToOpenTreatChestForBattleWonCommand>();
            binder.Bind<BattleSignals.BattleOpenChestFailed>().To<OpenResultsOfBattleCommand>();
            binder.Bind<BattleSignals.BattleOpenChestFinished>().To<OpenResultsOfBattleCommand>();
            // These two commands are not marked InSequence, unlike the startup chain.
            binder.Bind<BattleSignals.BattleLost>().To<SaveGameCommand>().To<OpenDefeatOfBattleCommand>();

            // Results lead to win processing and then a scene change. The defeat path only changes
            // scene.
            binder.Bind<BattleSignals.BattleResultsClosed>()
                .To<ProcessBattleWonCommand>()
                .To<GoToPreviousSceneCommand>();

            binder.Bind<BattleSignals.BattleDefeatClosed>().To<GoToPreviousSceneCommand>();
        }


        public override void Launch()
        {
            base.Launch();

            // The command binding above gives this injected signal its listeners, so dispatching
            // it starts the startup sequence.
            ApplicationSignals.BattleTestContextStart a = injectionBinder.GetInstance<ApplicationSignals.BattleTestContextStart>();
            a.Dispatch();
        }

	}

}
