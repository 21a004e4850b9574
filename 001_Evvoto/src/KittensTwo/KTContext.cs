/*
 * Builds the StrangeIoC context for the KittensTwo game: when the framework calls mapBindings, it
 * registers injected services, signal-to-command bindings, view-to-mediator pairs and standalone
 * signals on the context's binders. Every binding method is virtual and protected, so a subclass
 * can replace one group of bindings and still keep the order set in mapBindings. Injections are
 * bound first. The context view is stored as a named GameObject, which RootGameObject later reads
 * back through the injection binder. Several signals share one command type, such as
 * OpenScreenCommand or SaveGameCommand, so those commands run for more than one trigger.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

using Evvoto.Framework;

using UnityEngine;

namespace Evvoto.KittensTwo {

	/// <summary>
	/// Context root for this game; the view passed in becomes contextView, which BindInjections
	/// exposes to factories as a named GameObject.
	/// </summary>
	public class KTContext : MVCSContext {

		public KTContext (MonoBehaviour view) : base(view) {}

		/// <summary>
		/// Same as the single-argument constructor, but passes the startup flags through to the
		/// base context so the caller chooses when startup and launch happen.
		/// </summary>
		public KTContext (MonoBehaviour view, strange.extensions.context.api.ContextStartupFlags flags) : base(view, flags) {}

		/// <summary>
		/// Limits implicit binding scans to types in the Evvoto.KittensTwo namespace; a type in any
		/// other namespace gets no implicit binding. Each read returns a fresh array.
		/// </summary>
		protected override string[] ScannedPackages {
			get { return new string[] { "Evvoto.KittensTwo" }; }
		}

		override protected void mapBindings() {
			// The base call must come first because it creates the binders that the four calls
			// below use.
			base.mapBindings ();

			// Services are registered before commands and mediators, so the factories and the root
			// GameObject already exist when those classes are built and injected.
			this.BindInjections(this.injectionBinder);
			this.BindCommands (this.commandBinder);
			this.BindViewsAndMediators (this.mediationBinder);
			// Standalone signals are bound last; none of the command or mediator bindings above
			// depend on them at binding time.
			this.BindNonCommandSignals (this.injectionBinder);
		}

		/// <summary>
		/// Maps each signal type to the command that runs when that signal is dispatched. One
		/// command type may serve several signals, so a command like OpenScreenCommand or
		/// SaveGameCommand must handle every signal bound to it.
		/// </summary>
		virtual protected void BindCommands(ICommandBinder binder) {
			binder.Bind<MerchantSignals.EnergyNeeded>().To<BuyEnergyCommand>();

			// Campaign and test battles both go through OpenSceneCommand, as do OpenSceneSignal
			// and OpenRegionScene further down, so scene loading is handled in one command.
			binder.Bind<ScenesSignals.OpenBattleInCampaignMode>().To<OpenSceneCommand>();
			binder.Bind<ScenesSignals.OpenBattleInTestMode>().To<OpenSceneCommand>();

			binder.Bind<MenuSignals.OpenMissions>().To<OpenScreenCommand>();
			binder.Bind<MerchantSignals.MerchantOpened>().To<CheckTutorial_7_2_Command>();
			binder.Bind<SettingsViewSignals.RestoreTransactionsTapped>().To<RestoreTransactionsCommand>();
			// The game is saved from three places: closing settings, an explicit SaveGameSignal,
			// and closing the squad screen.
			binder.Bind<SettingsViewSignals.SettingsClosed>().To<SaveGameCommand>();
			binder.Bind<GameLoaderSignals.SaveGameSignal>().To<SaveGameCommand>();
			binder.Bind<MenuSignals.SquadTapped>().To<OpenScreenCommand>();
			binder.Bind<MenuSignals.InventoryTapped>().To<OpenScreenCommand>();
			binder.Bind<MenuSignals.SettingsTapped>().To<OpenScreenCommand>();
			binder.Bind<MenuSignals.QuestsTapped>().To<OpenScreenCommand>();
			binder.Bind<ScenesSignals.OpenSceneSignal>().To<OpenSceneCommand>();
			binder.Bind<SquadViewSignals.UpgradeKittenEvolution>().To<UpgradeKittenEvolutionCommand>();
			binder.Bind<SquadViewSignals.UpgradeKittenPromotion>().To<UpgradeKittenPromotionCommand>();
			binder.Bind<SquadViewSignals.UnlockKitten>().To<UnlockKittenCommand>();
			binder.Bind<StoreSignals.StoreDidBuyCatnipBundle>().To<FinishCatnipBundlePurchaseCommand>();
			binder.Bind<StoreSignals.StoreDidBuyEnergyBundle>().To<FinishEnergyBundlePurchaseCommand>();
			binder.Bind<StoreSignals.StoreDidBuySubscriptionChest>().To<FinishSubscriptionChestPurchaseCommand>();
			binder.Bind<StoreSignals.StoreMessageSignal>().To<ShowMessageCommand>();
			binder.Bind<QuestsViewSignals.CollectQuest>().To<CollectQuestCommand>();
			binder.Bind<MissionsViewSignals.StartAvailableMission>().To<StartMissionCommand>();
			binder.Bind<MissionsViewSignals.CollectMission>().To<CollectMissionCommand>();
			binder.Bind<SquadViewSignals.UpgradeSkill>().To<UpgradeSkillCommand>();
			binder.Bind<ScenesSignals.OpenRegionScene>().To<OpenSceneCommand>();
			binder.Bind<RegionSignals.GoToRegion>().To<GoToRegionCommand>();
			binder.Bind<ScenesSignals.GoToPreviousScene>().To<GoToPreviousSceneCommand>();
			binder.Bind<BattleSignals.BattleOpenChestFailed>().To<OpenResultsOfBattleCommand>();
			// Tutorial flow is driven by chaining: a screen or tutorial step signals that it
			// closed or was entered, and a CheckTutorial command decides whether the next step
			// applies. Step 1_3 closing leads straight into the first battle.
			binder.Bind<HomeSignals.EnterHome>().To<CheckTutorial_EnterHome_Command>();
			binder.Bind<TutorialSignals.Tutorial_1_1_Closed>().To<CheckTutorial_1_2_Command>();
			binder.Bind<TutorialSignals.Tutorial_1_2_Closed>().To<CheckTutorial_1_3_Command>();
			binder.Bind<TutorialSignals.Tutorial_1_3_Closed>().To<EnterFirstBattleCommand>();
			// Two commands are bound to one signal, so dispatching it runs both the enemy and the
			// player kitten preloads.
			binder.Bind<TutorialSignals.PreloadFirstBattleKittens>().To<PreloadEnemyKittensCommand>().To<PreloadPlayerKittensCommand>();
			// Shares PreloadEnemyKittensCommand with the first-battle preload, but loads the full
			// test set of kittens instead of the player squad.
			binder.Bind<TutorialSignals.PreloadTestAllKittens>().To<PreloadEnemyKittensCommand>().To<PreloadTestAllKittensCommand>();
			binder.Bind<KittenUnlockViewSignals.Closed>().To<CheckTutorial_2_3_Command>();
			binder.Bind<SquadViewSignals.EnterSquad>().To<CheckTutorial_EnterSquad_Command>();
			binder.Bind<SquadViewSignals.SquadClosed>().To<SaveGameCommand>();
			binder.Bind<RegionSignals.ConfigureTeam.Opened>().To<CheckTutorial_3_3_Command>();
			binder.Bind<SquadViewSignals.EnterConfirmRankUp>().To<CheckTutorial_3_6_Command>();
			binder.Bind<SquadViewSignals.EnterConfirmUnlock>().To<CheckTutorial_4_5_Command>();
			binder.Bind<TutorialSignals.Tutorial_5_2_Closed>().To<CheckTutorial_5_3_Command>();
			binder.Bind<SquadViewSignals.EnterConfirmRarityUp>().To<CheckTutorial_6_3_Command>();
			binder.Bind<HomeSignals.MerchantButtonTapped>().To<OpenScreenCommand>();
			// The merchant screen's purchase buttons each map to a separate command. Store results
			// come back through the StoreDidBuy signals bound above, so a purchase starts with one
			// command and finishes with another.
			binder.Bind<MerchantSignals.ReStockMerchantButtonTapped>().To<ReStockMerchantCommand>();
			binder.Bind<MerchantSignals.SubscriptionChestBuyTapped>().To<BuySubscriptionChestCommand>();
			binder.Bind<MerchantSignals.BuyChestButtonTapped>().To<BuyChestCommand>();
			binder.Bind<MerchantSignals.BuyGoldButtonTapped>().To<BuyGoldBundleCommand>();
			binder.Bind<MerchantSignals.BuyStoreProductButtonTapped>().To<BuyStoreProductCommand>();
			binder.Bind<MerchantSignals.BuyTreatButtonTapped>().To<BuyTreatCommand>();
			binder.Bind<MerchantSignals.NeedToConnectToStoreSignal>().To<ConnectToStoreCommand>();
			binder.Bind<MerchantSignals.ClaimDailyRewardButtonTapped>().To<ClaimDailyRewardCommand>();
		}

		/// <summary>
		/// These signals have no command. Binding them as singletons means every class that injects
		/// one receives the same instance, so a dispatch from any class reaches listeners added
		/// anywhere else.
		/// </summary>
		virtual protected void BindNonCommandSignals(IInjectionBinder binder) {
			binder.Bind<StoreSignals.StoreDidConnect>().ToSingleton();
			binder.Bind<TutorialSignals.ForceOpenMenu>().ToSingleton();
		}

		/// <summary>
		/// Factories are bound as singletons, so each one has a single shared instance for the
		/// whole context.
		/// </summary>
		virtual protected void BindInjections(IInjectionBinder binder) {
			binder.Bind<IGameObjectsFactory>().To<GameObjectsFactory>().ToSingleton();
			// contextView is checked before being bound as a value; the factories and
			// RootGameObject look it up by this name.
			BFDebug.AssertNotNull(contextView);
			// The name string must match exactly in RootGameObject and in any class that injects
			// the GameObject by name, or the lookup will not find this binding.
			binder.Bind<GameObject>().ToValue(contextView).ToName("GameObjectFactory.RootGameObject");

			binder.Bind<IScreenFactory>().To<ScreenFactory>().ToSingleton();
			binder.Bind<IScreenViewFactory>().To<ScreenViewFactory>().ToSingleton();

			binder.Bind<IViewFactory>().To<ViewFactory>().ToSingleton();

		}

		/// <summary>
		/// Reads the context view back through the injection binder under the same name used in
		/// BindInjections, so it only works after mapBindings has run.
		/// </summary>
		public GameObject RootGameObject {
			get {
				return injectionBinder.GetInstance<GameObject>("GameObjectFactory.RootGameObject");
			}
		}

		/// <summary>
		/// Pairs each view type with its mediator; when a bound view appears, the mediation binder
		/// creates that mediator and injects it.
		/// </summary>
		virtual protected void BindViewsAndMediators(IMediationBinder binder) {
			//Default
			binder.Bind<MenuView>().To<MenuMediator>() ;
			binder.Bind<HomeView>().To<HomeMediator>() ;

			binder.Bind<HeroHudView>().To<HeroHudMediator>() ;

			//Squad
			binder.Bind<SquadView>().To<SquadMediator>() ;
			binder.Bind<SquadSkillsView>().To<SquadSkillsMediator>() ;
			binder.Bind<SquadStatsView>().To<SquadStatsMediator>() ;
			binder.Bind<SquadRanksView>().To<SquadRanksMediator>() ;
			binder.Bind<SquadBreadsView>().To<SquadBreadsMediator>() ;
			binder.Bind<BreadView>().To<BreadMediator>() ;
			binder.Bind<ArmorEquipView>().To<ArmorEquipMediator>() ;

			binder.Bind<SmallKittenHudView>().To<SmallKittenHudMediator>() ;

			//Craft
			binder.Bind<CraftItemView>().To<CraftItemMediator>() ;
			binder.Bind<CraftItemIngredientView>().To<CraftItemIngredientMediator>() ;
			binder.Bind<CraftIngredientView>().To<CraftIngredientMediator>() ;
			binder.Bind<ArmorCraftedView>().To<ArmorCraftedMediator>() ;

			binder.Bind<IngredientDetailsView>().To<IngredientDetailsMediator>() ;

			//Battle
			binder.Bind<GoToRegionCell>().To<GoToRegionMediator>() ;

			binder.Bind<MoreTreatsView>().To<MoreTreatsMediator>() ;
			binder.Bind<ChestCell>().To<ChestMediator>() ;


			//SquadChange
			binder.Bind<RankPromotionView>().To<RankPromotionMediator>() ;
			binder.Bind<SkillPointsRefillView>().To<SkillPointsRefillMediator>() ;
			binder.Bind<RankUpView>().To<RankUpMediator>() ;
			binder.Bind<RarityUpView>().To<RarityUpMediator>() ;

			//KittenUnlockView
			binder.Bind<KittenUnlockView>().To<KittenUnlockMediator>() ;
			binder.Bind<SquadKittenView>().To<SquadKittenMediator>() ;

			//InventoryView
			binder.Bind<InventoryView>().To<InventoryMediator>() ;

			//SettingsView
			binder.Bind<SettingsView>().To<SettingsMediator>() ;

			//Quests
			binder.Bind<QuestsView>().To<QuestsMediator>() ;
			binder.Bind<QuestCell>().To<QuestCellMediator>() ;
			binder.Bind<QuestCompleteView>().To<QuestCompleteMediator>() ;

			//SquadChange
			binder.Bind<ConfirmUnlockView>().To<ConfirmUnlockMediator>() ;
			binder.Bind<ConfirmRankUpView>().To<ConfirmRankUpMediator>() ;
			binder.Bind<ConfirmRarityUpView>().To<ConfirmRarityUpMediator>() ;

			//Mission
			binder.Bind<MissionsView>().To<MissionsMediator>() ;
			binder.Bind<MissionView>().To<MissionMediator>() ;
			binder.Bind<InProgressMissionCell>().To<InProgressMissionCellMediator>() ;
			binder.Bind<MissionConfigView>().To<MissionConfigMediator>() ;
			binder.Bind<MissionConfigCell>().To<MissionConfigCellMediator>() ;
			binder.Bind<MissionResultView>().To<MissionResultMediator>() ;

			//Tutorials
			binder.Bind<Tutorial_1_1_View>().To<Tutorial_1_1_Mediator>() ;
			binder.Bind<Tutorial_1_2_View>().To<Tutorial_1_2_Mediator>() ;
			binder.Bind<Tutorial_1_3_View>().To<Tutorial_1_3_Mediator>() ;
			binder.Bind<Tutorial_3_1_View>().To<Tutorial_3_1_Mediator>() ;
			binder.Bind<Tutorial_3_2_View>().To<Tutorial_3_2_Mediator>() ;
			binder.Bind<Tutorial_3_3_View>().To<Tutorial_3_3_Mediator>() ;
			binder.Bind<Tutorial_3_4_View>().To<Tutorial_3_4_Mediator>() ;
			binder.Bind<Tutorial_3_5_View>().To<Tutorial_3_5_Mediator>() ;
			binder.Bind<Tutorial_3_6_View>().To<Tutorial_3_6_Mediator>() ;
			binder.Bind<Tutorial_4_1_View>().To<Tutorial_4_1_Mediator>() ;
			binder.Bind<Tutorial_4_3_View>().To<Tutorial_4_3_Mediator>() ;
			binder.Bind<Tutorial_4_4_View>().To<Tutorial_4_4_Mediator>() ;
			binder.Bind<Tutorial_4_5_View>().To<Tutorial_4_5_Mediator>() ;
			binder.Bind<Tutorial_5_1_View>().To<Tutorial_5_1_Mediator>() ;
			binder.Bind<Tutorial_5_2_View>().To<Tutorial_5_2_Mediator>() ;
			binder.Bind<Tutorial_5_3_View>().To<Tutorial_5_3_Mediator>() ;
			binder.Bind<Tutorial_6_1_View>().To<Tutorial_6_1_Mediator>() ;
			binder.Bind<Tutorial_6_2_View>().To<Tutorial_6_2_Mediator>() ;
			binder.Bind<Tutorial_6_3_View>().To<Tutorial_6_3_Mediator>() ;
			binder.Bind<Tutorial_7_1_View>().To<Tutorial_7_1_Mediator>() ;
			binder.Bind<Tutorial_7_2_View>().To<Tutorial_7_2_Mediator>() ;
			binder.Bind<Tutorial_8_1_View>().To<Tutorial_8_1_Mediator>() ;

			binder.Bind<ResourceHudView>().To<ResourceHudMediator>() ;

			binder.Bind<BattleKittenEffectsDisplay>().To<BattleKittenEffectsDisplayMediator>() ;

			// The merchant screen's mediator dispatches the MerchantSignals that BindCommands maps
			// to purchase, restock and daily reward commands.
			binder.Bind<MerchantView>().To<MerchantMediator>() ;
		}
	}
}
