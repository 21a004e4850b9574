/*
 * Configures the StrangeIoC dependency container for the region scene and then starts the scene's
 * game flow. The binding overrides call their base first and then add region-specific bindings:
 * camera and light instances found in the scene, view-to-mediator pairs, signals shared as
 * singletons, and commands run in response to signals. Launch runs after binding and dispatches
 * the region start signal, which begins the command chain.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using strange.extensions.injector.api;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class RegionContext : KTContext
	{
		public RegionContext (MonoBehaviour view) :base(view)
		{
		}

		public RegionContext(MonoBehaviour view, ContextStartupFlags flags):base(view, flags)
		{
		}

		protected override void BindInjections (IInjectionBinder binder)
		{
			base.BindInjections (binder);

			// BAD; a regional context should be able to be overlaid on the top of anything.
			BattleCam bcam = Camera.main.gameObject.GetComponent<BattleCam>();
			// The BattleCam comes from the main camera's GameObject, so Camera.main must exist
			// when bindings run. ToValue makes every IBattleCam injection receive this one
			// instance.
			BFDebug.AssertNotNull(bcam);
			binder.Bind<IBattleCam>().ToValue(bcam);

			// BAD for same reason
			SceneLight light = RootGameObject.GetComponentInChildren<SceneLight>();
			// The light is found among the children of this context's root object, not scene-wide.
			BFDebug.AssertNotNull(light);
			binder.Bind<ISceneLight>().ToValue(light);

		}

		protected override void BindViewsAndMediators (strange.extensions.mediation.api.IMediationBinder binder)
		{
			base.BindViewsAndMediators (binder);
			binder.Bind<NodeInfoView>().To<NodeInfoMediator>();
			binder.Bind<RegionView>().To<RegionMediator>();
			binder.Bind<LocationInfoView>().To<LocationInfoViewMediator>();
			binder.Bind<ConfigureTeamView>().To<ConfigureTeamMediator>();
			binder.Bind<HeroUpView>().To<HeroUpMediator>();
			binder.Bind<ChestInfoView>().To<ChestInfoMediator>();

		}

		protected override void BindNonCommandSignals (IInjectionBinder binder)
		{
			base.BindNonCommandSignals (binder);
			// ToSingleton lets dispatchers and listeners share one signal instance.
			binder.Bind<QuestsViewSignals.CollectQuestFinished>().ToSingleton();
			binder.Bind<RegionSignals.ConfigureTeam.PlayButtonTapped>().ToSingleton();

			binder.Bind<RegionSignals.LocationInfo.ConfigureTeamButtonTapped>().ToSingleton();


		}

		protected override void BindCommands (ICommandBinder binder)
		{
			base.BindCommands (binder);
			binder.Bind<RegionSignals.NodeTapped>().To<OpenLocationInfoCommand>();
			// InSequence makes CheckHeroLeveledUpCommand start only after
			// TryToUnlockNextLocationCommand has finished.
			binder.Bind<ApplicationSignals.RegionContextStart>().To<TryToUnlockNextLocationCommand>().To<CheckHeroLeveledUpCommand>().InSequence();
			binder.Bind<RegionSignals.CheckHeroLeveledUpFinished>().To<CheckTutorial_EnterRegion_Command>();
			binder.Bind<RegionSignals.LoadRegionPrefabSignal>().To<LoadPrefabForCurrentRegionCommand>();

			// two cases for the short term
			binder.Bind<RegionSignals.OpenLocationInfo>().To<OpenLocationInfoCommand>();

			binder.Bind<RegionSignals.LocationInfo.Opened>().To<PreloadEnemyKittensCommand>().To<CheckTutorial_3_2_Command>();
			binder.Bind<ConfigureTeamViewSignals.TeamUpdatedSignal>().To< PreloadPlayerKittensCommand>();
			binder.Bind<RegionSignals.LocationInfo.Closed>().To<ClearKittenPreloadsCommand>();
			binder.Bind<ScenesSignals.OpenHomeSceneSignal>().To<OpenHomeCommand>();
		}
		public override void Launch ()
		{
			base.Launch ();

			// This hands control over to the game.
			ApplicationSignals.RegionContextStart start = injectionBinder.GetInstance<ApplicationSignals.RegionContextStart>();
			// Resolving the start signal from the binder triggers the sequence bound in
			// BindCommands.
			start.Dispatch();



		}
	}
}
