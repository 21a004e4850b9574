/*
 * Sets up the campaign battle scene as a StrangeIoC context. Each of the three Bind overrides
 * first runs the KTContext bindings, then adds the battle views' mediators, the battle services
 * and the command chains for the battle signals. Launch runs after binding and dispatches
 * BattleContextStart. That sequence builds the battle, its stats, the FX pool and the terrain
 * before StartBattleCommand. The outcome signals then lead through the chest and the results or
 * defeat screens back to the previous scene.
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
    /// The campaign battle of the "Battle" scene: the current location's waves against the
    /// adventure team, its chest, results and first-battle tutorials. The battle signals are the
    /// root's shared ones, so the kittens' mediators hear them.
    /// </summary>
    public class BattleContext : KTContext
    {

        public BattleContext(MonoBehaviour view)
            : base(view)
		{

		}

		public BattleContext(MonoBehaviour view, ContextStartupFlags flags)
			: base(view, flags)
		{

		}

        protected override void BindViewsAndMediators(IMediationBinder binder)
        {
            base.BindViewsAndMediators(binder);

            // Each bound view in the scene gets a new mediator of its paired type; a view type
            // bound neither here nor in the base call gets no mediator.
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
            binder.Bind<Tutorial_2_1_View>().To<Tutorial_2_1_Mediator>();
            binder.Bind<Tutorial_2_2_View>().To<Tutorial_2_2_Mediator>();
            binder.Bind<Tutorial_2_3_View>().To<Tutorial_2_3_Mediator>();


        }

        protected override void BindInjections(IInjectionBinder binder)
        {
            base.BindInjections(binder);

            // Battle and BattleStats are singletons, so every command and mediator in this context
            // shares one battle and one stats object. BattleKitten and BattleTeam are not, so each
            // injection makes a new instance.
            binder.Bind<IBattle>().To<Battle>().ToSingleton();
            binder.Bind<IBattleStats>().To<BattleStats>().ToSingleton();
            binder.Bind<IBattleKitten>().To<BattleKitten>();
            binder.Bind<IBattleTeam>().To<BattleTeam>();
            binder.Bind<IBattleKittenPassiveEffectFactory>().To<BattleKittenPassiveEffectFactory>().ToSingleton();


            // Camera.main is the camera tagged MainCamera. If the scene has none, it is null and
            // .gameObject throws before the assertion; a camera without a BattleCam passes null to
            // the assertion.
            BattleCam battleCam = Camera.main.gameObject.GetComponent<BattleCam>();
            BFDebug.AssertNotNull(battleCam);
            binder.Bind<IBattleCam>().ToValue(battleCam);

            // GetComponentInChildren also checks RootGameObject itself, and by default it skips
            // inactive objects, so the SceneLight must be active.
            SceneLight sceneLight = RootGameObject.GetComponentInChildren<SceneLight>();
            BFDebug.AssertNotNull(sceneLight);
            binder.Bind<ISceneLight>().ToValue(sceneLight);

        }

        protected override void BindCommands(ICommandBinder binder)
        {
            base.BindCommands(binder);

            // InSequence makes each command wait for the one before it, including a retained one,
            // so the terrain loads and StartBattleCommand runs only after the battle, stats and FX
            // pool exist.
            binder.Bind<ApplicationSignals.BattleContextStart>()
                .To<CreateBattleCommand>()
                .To<CreateBattleStatsCommand>()
                .To<CreateFXPoolCommand>()
                .To<LoadPrefabForCurrentBattleTerrainCommand>()
                .To<StartBattleCommand>()
                .InSequence();

            binder.Bind<BattleSignals.BattleWon>().To<TryToOpenTreatChestForBattleWonCommand>();
            // A failed chest and a finished chest both lead to the results, so a chest error does
            // not hold up the win.
            binder.Bind<BattleSignals.BattleOpenChestFailed>().To<OpenResultsOfBattleCommand>();
            binder.Bind<BattleSignals.BattleOpenChestFinished>().To<OpenResultsOfBattleCommand>();
            // Without InSequence these three run one after another in one dispatch, and none waits
            // for a retained command. The save follows ProcessBattleWonCommand's work only if that
            // command completes synchronously.
            binder.Bind<BattleSignals.BattleResultsClosed>()
                .To<ProcessBattleWonCommand>()
                .To<SaveGameCommand>()
                .To<GoToPreviousSceneCommand>();
            // A loss is processed and saved before the defeat screen opens; closing that screen
            // then returns to the previous scene.
            binder.Bind<BattleSignals.BattleLost>()
                .To<ProcessBattleLostCommand>()
                .To<SaveGameCommand>()
                .To<OpenDefeatOfBattleCommand>();
            binder.Bind<BattleSignals.BattleDefeatClosed>().To<GoToPreviousSceneCommand>();
            binder.Bind<BattleSignals.EscapeBattleButtonTapped>().To<EscapeBattleCommand>();

            binder.Bind<TutorialSignals.Check_Tutorial_2_1>().To<CheckTutorial_2_1_Command>();
            binder.Bind<TutorialSignals.Check_Tutorial_2_2>().To<CheckTutorial_2_2_Command>();
            binder.Bind<TutorialSignals.Check_Tutorial_2_3>().To<CheckTutorial_2_3_Command>();
        }


        public override void Launch()
        {
            base.Launch();

            // This dispatch starts the BattleContextStart sequence bound above. It comes after
            // base.Launch so that all bindings are in place.
            ApplicationSignals.BattleContextStart a = injectionBinder.GetInstance<ApplicationSignals.BattleContextStart>();
            a.Dispatch();
        }

	}

}
