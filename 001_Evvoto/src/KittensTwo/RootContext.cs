/*
 * Sets up the game's root dependency-injection context with StrangeIoC. It maps views to
 * mediators, interfaces to concrete classes and signals to shared instances, and it ties a start
 * signal to a chain of one-shot commands. Each override calls its base first, so the inherited
 * bindings exist before these are added. Most bindings are marked CrossContext, so other contexts
 * can resolve the same services and signals from this root. Launch runs once the bindings are in
 * place and dispatches the start signal, which drives the six startup commands in order.
 */
using UnityEngine;

using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;

using Evvoto.Framework;
using Evvoto.Framework.Store;
using static Evvoto.Framework.ApplicationSignals;
using static Evvoto.Framework.GameLoaderSignals;
using static Evvoto.Framework.UISignals;
using static Evvoto.Framework.ResourceManagerSignals;
using ModelSignals = Evvoto.KittensTwo.ModelSignals;
using BattleSignals = Evvoto.KittensTwo.BattleSignals;
using BattleViewSignals = Evvoto.KittensTwo.BattleViewSignals;
using BattleHudSignals = Evvoto.KittensTwo.BattleHudSignals;
using SquadViewSignals = Evvoto.KittensTwo.SquadViewSignals;
using QuestsViewSignals = Evvoto.KittensTwo.QuestsViewSignals;
using MissionsViewSignals = Evvoto.KittensTwo.MissionsViewSignals;
using SettingsViewSignals = Evvoto.KittensTwo.SettingsViewSignals;

namespace Evvoto.KittensTwo {
/// <summary>
/// Most bindings here end in CrossContext, so they can be resolved from other contexts as well, not
/// only from this one.
/// </summary>
public class RootContext : KTContext {
    /// <summary>
    /// Hands the view to the base context without explicit startup flags.
    /// </summary>
    public RootContext (MonoBehaviour view) 
            : base (view) {
    }

    /// <summary>
    /// Works like the other constructor, but passes the caller's startup flags to the base context,
    /// which uses them to decide how its startup steps run.
    /// </summary>
    public RootContext (MonoBehaviour view, ContextStartupFlags flags) 
            : base (view, flags) {
    }

    protected override void BindViewsAndMediators (
            IMediationBinder binder) {
        // Inherited mediator bindings come first. The two pairs below mean that each SoundPlayer
        // or BattleKittenView registered with this context gets its own mediator instance.
        base.BindViewsAndMediators (binder);
        binder.Bind<SoundPlayer> ().To<SoundMediator> ();
        binder.Bind<BattleKittenView> ().To<BattleKittenMediator> ();
    }

    protected override void BindCommands (ICommandBinder binder) {
        base.BindCommands (binder);

        // Because of InSequence, the six commands run in the order written here, and each starts
        // only after the previous one finishes. Cross-context objects are therefore created first
        // and the FX pool last. Each Once removes its command after the first run, so dispatching
        // RootContextStart again does not repeat the chain.
        binder.Bind<RootContextStart> ()
            .To<CreateCrossContextObjectsCommand> ()
            .Once ()
            .To<ConfigureLoadingAsInitialSceneCommand> ()
            .Once ()
            .To<InitializeAnalyticsCommand> ()
            .Once ()
            .To<InitializeSoundCommand> ()
            .Once ()
            .To<CheckForCodeReviewsCommand> ()
            .Once ()
            .To<CreateFXPoolCommand> ()
            .Once ()
            .InSequence ();
    }

    protected override void BindInjections (IInjectionBinder binder) {
        // Base injections are bound first so that the bindings below are added to, or take over,
        // anything the base class registered.
        base.BindInjections (binder);

        // The provider holds the injection binder so it can build instances later. ToValue binds
        // this exact object, so every injection receives the same provider and no new one is
        // created.
        CrossContextInstanceProvider provider =
            new CrossContextInstanceProvider (binder);

        binder.Bind<ICrossContextInstanceProvider> ().ToValue (
                provider).CrossContext ();

        // ToSingleton creates one instance on first request and reuses it. With CrossContext, that
        // one instance is shared by every context. The store, its loader, validator, delegate and
        // the Unity IAP biller all follow this pattern.
        binder.Bind<IStore> ().To<Store> ().ToSingleton ().CrossContext ();
        binder.Bind<IStoreProductsLoader> ().To<JSonStoreProductsLoader> ()
            .ToSingleton ().CrossContext ();
        binder.Bind<IStorePayloadValidator> ().To<StorePayloadValidator> ()
            .ToSingleton ().CrossContext ();
        binder.Bind<IStoreDelegate> ().To<StoreDelegate> ()
            .ToSingleton ().CrossContext ();
        binder.Bind<IBiller> ().To<UnityIAPBiller> ().ToSingleton ()
            .CrossContext ();

        binder.Bind<IImportedConstants> ().To<ImportedConstants>()
            .ToSingleton ().CrossContext ();

        binder.Bind<ICrossScenesGameObjectContainer>().
            To<CrossScenesGameObjectContainer>().ToSingleton().CrossContext();

        binder.Bind<IMetadataHistory>().To<MetadataHistory>().ToSingleton().
            CrossContext();

        // Backend calls go to a local implementation, and saved games are read and written through
        // a disk-based loader, both as shared singletons.
        binder.Bind<IBackend>().To<LocalBackend>().ToSingleton().
            CrossContext();

        binder.Bind<IGameLoader>().To<DiskGameLoader>().ToSingleton().
            CrossContext();
        binder.Bind<IGUIDInstanceProvider>().To<GUIDInstanceProvider>().
            ToSingleton().CrossContext();
        binder.Bind<IDefinitionsContainerLoader>().To<
            JsonDefinitionsContainerLoader>().ToSingleton().CrossContext();
        binder.Bind<IGameEntityDefinitionBuilder>().To<
            GameEntityDefinitionBuilder>().ToSingleton().CrossContext();
        binder.Bind<IApplication>().To<Evvoto.Framework.Application>().
            ToSingleton().CrossContext();
        binder.Bind<IEntitiesFactory>().To<EntitiesFactory>().ToSingleton().
            CrossContext();
        binder.Bind<IDefinitionsContainer>().To<DefinitionsContainer>().
            ToSingleton().CrossContext();
        binder.Bind<IGUIDGenerator>().To<GUIDGenerator>().ToSingleton().
            CrossContext();
        binder.Bind<IJsonSerializer>().To<JsonSerializer>().ToSingleton().
            CrossContext();
        // Shared infrastructure continues here: string signing, the game clock, unbiased time,
        // scene navigation, analytics, loot creation and networking each have one instance for the
        // whole game.
        binder.Bind<IStringSigner>().To<JsonTimestampSHA1Signer>().
            ToSingleton().CrossContext();
        binder.Bind<IGameClock>().To<GameClock>().ToSingleton().
            CrossContext();
        binder.Bind<IUnbiasedTime>().To<GameObjectBasedUnbiasedTime>().
            ToSingleton().CrossContext();
        binder.Bind<IScenesNavigator>().To<ScenesNavigator>().ToSingleton().
            CrossContext();
        binder.Bind<IAnalyticsHub>().To<KTAnalyticsHub>().ToSingleton().
            CrossContext();
        binder.Bind<ILootFactory>().To<LootFactory>().ToSingleton().
            CrossContext();
        binder.Bind<INetwork>().To<Evvoto.Framework.Network>().ToSingleton().CrossContext();

        binder.Bind<IGameEntityDescriptor>().To<GameEntityDescriptor>().
            ToSingleton().CrossContext();

        // These shared services build new game progress and update existing game progress. Every
        // holder sees the same updater and builder.
        binder.Bind<IGameProgressUpdater>().To<GameProgressUdpater>().
            ToSingleton().CrossContext();
        binder.Bind<IInitialGameProgressBuilder>().
            To<InitialGameProgressBuilder>().ToSingleton().CrossContext();

        binder.Bind<IGameVersion>().To<CurrentBundleGameVersion>().
            ToSingleton().CrossContext();

        // Bindings without ToSingleton act as factories: each injection or GetInstance call
        // returns a new object. This suits store products and bundles, where several can exist at
        // once.
        binder.Bind<IStoreProduct>().To<StoreProduct>().CrossContext();

        binder.Bind<ICatnipBundle>().To<CatnipBundle>().CrossContext();
        binder.Bind<IEnergyBundle>().To<EnergyBundle>().CrossContext();
        binder.Bind<ISubscriptionChest>().To<SubscriptionChest>().
            CrossContext();

        // Scenes, screens and their navigators are also created fresh for each request, so two
        // holders never share navigation state through these bindings.
        binder.Bind<IScene>().To<Scene>().CrossContext();
        binder.Bind<IScreen>().To<Evvoto.Framework.Screen>().CrossContext();
        binder.Bind<IUIElementNavigator>().To<UIElementNavigator>().
            CrossContext();
        binder.Bind<IScreensNavigator>().To<ScreensNavigator>().CrossContext();

        binder.Bind<IGameProgressMetadata>().To<GameProgressMetadata>().
            CrossContext();
        // GameProgress is bound under two interfaces without ToSingleton. Requesting IGameProgress
        // and IKTGameProgress therefore gives two separate GameProgress objects, not one shared
        // progress.
        binder.Bind<IGameProgress>().To<GameProgress>().CrossContext();
        binder.Bind<IKTGameProgress>().To<GameProgress>().CrossContext();

        // Each popup request creates a new popup model. State set on one popup is not visible to
        // another.
        binder.Bind<IMessagePopup>().To<MessagePopup>().CrossContext();
        binder.Bind<IBuyMerchantItemConfirmPopup>().To<
            BuyMerchantItemConfirmPopup>().CrossContext();
        binder.Bind<IBuyGoldBundleConfirmPopup>().To<
            BuyGoldBundleConfirmPopup>().CrossContext();
        binder.Bind<IBuyChestConfirmPopup>().
            To<BuyChestConfirmPopup>().CrossContext();
        binder.Bind<IRestockMerchantConfirmPopup>().
            To<RestockMerchantConfirmPopup>().CrossContext();

        // Game-wide model state is held in single shared instances: hero, world, inventory, bank,
        // settings, merchant, missions, tutorials and store history. A change made through one
        // injected reference is seen by every other holder.
        binder.Bind<IHero>().To<Hero>().ToSingleton().CrossContext();
        binder.Bind<IWorld>().To<World>().ToSingleton().CrossContext();
        binder.Bind<IInventory>().To<Inventory>().ToSingleton().CrossContext();
        binder.Bind<IBank>().To<Bank>().ToSingleton().CrossContext();
        binder.Bind<IUserSettings>().To<UserSettings>().ToSingleton().
            CrossContext();
        binder.Bind<IMerchant>().To<Merchant>().ToSingleton().CrossContext();
        binder.Bind<IMissions>().To<Missions>().ToSingleton().CrossContext();
        binder.Bind<ITutorials>().To<Tutorials>().ToSingleton().CrossContext();
        binder.Bind<IStoreHistory>().To<StoreHistory>().ToSingleton().
            CrossContext();

        // Per-entity models such as kittens, armor, quests and rewards get a new instance for each
        // request, because many of each exist at the same time.
        binder.Bind<IArena>().To<Arena>().CrossContext();
        binder.Bind<IArmorSlot>().To<ArmorSlot>().CrossContext();
        binder.Bind<IKitten>().To<Kitten>().CrossContext();
        binder.Bind<IArmor>().To<Armor>().CrossContext();
        binder.Bind<ILocation>().To<Location>().CrossContext();
        binder.Bind<IRegion>().To<Region>().CrossContext();
        binder.Bind<ITeam>().To<Team>().CrossContext();
        binder.Bind<IQuest>().To<Quest>().CrossContext();
        binder.Bind<IMission>().To<Mission>().CrossContext();
        binder.Bind<IReward>().To<Reward>().CrossContext();
        binder.Bind<IDailyReward>().To<DailyReward>().CrossContext();
        binder.Bind<ISkill>().To<Skill>().CrossContext();
        binder.Bind<ITreat>().To<Treat>().CrossContext();
        binder.Bind<ITimedCounter>().To<TimedCounter>().CrossContext();
        binder.Bind<IMerchantItem>().To<MerchantItem>().CrossContext();
        binder.Bind<IMerchantChest>().To<MerchantChest>().CrossContext();
        binder.Bind<ITreatMerchantItem>().To<TreatMerchantItem>().CrossContext();
        binder.Bind<IGoldBundle>().To<GoldBundle>().CrossContext();
        // These concrete view classes are bound to themselves, so they can be requested by class.
        // Each request returns a new instance.
        binder.Bind<ItemWithPriceView>().To<ItemWithPriceView>().CrossContext();
        binder.Bind<GoldItemView>().To<GoldItemView>().CrossContext();
        binder.Bind<CatnipItemView>().To<CatnipItemView>().CrossContext();
    }

    protected override void BindNonCommandSignals (IInjectionBinder binder) {
        // These signals have no commands attached. Each is bound ToSingleton and CrossContext so
        // that a dispatcher and its listeners, even in different contexts, share one signal
        // object. Without ToSingleton, each would receive its own instance and listeners would
        // never hear the dispatch.
        base.BindNonCommandSignals (binder);

        // App lifecycle signals, resource updates and button taps form the general signals shared
        // by all screens.
        binder.Bind<AppSentToBackground> ().ToSingleton ().
            CrossContext ();
        binder.Bind<AppSentToForeground> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ResourceUpdatedSignal> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ButtonTapped> ().ToSingleton ().
            CrossContext ();
        // The model sends these notifications after hero, merchant, kitten, world or inventory
        // data changes.
        binder.Bind<ModelSignals.HeroUpdated> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ModelSignals.MerchantUpdated> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ModelSignals.KittenUpdated> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ModelSignals.WorldUpdated>().ToSingleton().
            CrossContext();
        binder.Bind<ModelSignals.InventoryArmorUpdated> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ModelSignals.InventoryIngredientUpdated> ().
            ToSingleton ().CrossContext ();
        binder.Bind<ModelSignals.InventoryTreatUpdated> ().ToSingleton ().
            CrossContext ();
        // These signals report the outcome of loading or saving the game, success or error, to
        // whoever listens.
        binder.Bind<GameLoaded> ().ToSingleton ().
            CrossContext ();
        binder.Bind<GameSaved> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ErrorLoadingGame> ().ToSingleton ().
            CrossContext ();
        binder.Bind<ErrorSavingGame> ().ToSingleton ().
            CrossContext ();

        binder.Bind<BattleHudSignals.SmallKittenHudInteracts>().
            ToSingleton().CrossContext();
        binder.Bind<SettingsViewSignals.VolumeChanged>().
            ToSingleton().CrossContext();
        
        // Battle logic events cover the battle start, waves, attacks, healing, damage, effects,
        // death, comeback, energy and hit points, and chest opening.
        binder.Bind< BattleSignals.BattleWon>().ToSingleton().
            CrossContext();
        binder.Bind<BattleSignals.BattleWaveFinished>().ToSingleton().
            CrossContext();
        binder.Bind<BattleSignals.KittenReceivedAttack>().ToSingleton().
            CrossContext();
        binder.Bind<BattleSignals.KittenHealed>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenDamaged>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenPerformedBasicAttack>().ToSingleton().
            CrossContext();
        binder.Bind<BattleSignals.KittenPerformedSpecialAttack>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenPerformedUltimateAttack>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenComeback>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenDied>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenEffectRemoved>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenEffectAdded>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.BattleStarted>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.BattleHasKittenReadyToAttack>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.BattleOpenChestSucceeded>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenHitPointsUpdated>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenEnergyUpdated>().
            ToSingleton().CrossContext();
        binder.Bind<BattleSignals.KittenDidDamage>().
            ToSingleton().CrossContext();

        // Battle view signals report animation and view milestones, such as returning to idle or
        // finishing the intro, back to the logic side.
        binder.Bind<BattleViewSignals.BattleKittenViewReturnedToIdle>().
            ToSingleton().CrossContext();
        binder.Bind<BattleViewSignals.BattleKittenViewDied>().
            ToSingleton().CrossContext();
        binder.Bind<BattleViewSignals.BattleKittenViewInitializedAfterBattleStart>().
            ToSingleton().CrossContext();
        binder.Bind<BattleViewSignals.BattleFinishedIntro>().
            ToSingleton().CrossContext();
        binder.Bind<BattleViewSignals.HeartPickedUp>().
            ToSingleton().CrossContext();

        // HUD signals carry player input from the battle HUD, such as choosing a target or
        // triggering an ultimate.
        binder.Bind<BattleHudSignals.EnemyKittenHudRemoved>().
            ToSingleton().CrossContext();
        binder.Bind<BattleHudSignals.HudTriggersTarget>().
            ToSingleton().CrossContext();
        binder.Bind<BattleHudSignals.HudTriggersUltimate>().
            ToSingleton().CrossContext();

        // Screen-level signals cover the squad, quests and missions views.
        binder.Bind<SquadViewSignals.ShowRanks>().
            ToSingleton().CrossContext();

        binder.Bind<QuestsViewSignals.CollectQuestFinished>().
            ToSingleton().CrossContext();

        binder.Bind<MissionsViewSignals.MissionsUpdated>().
            ToSingleton().CrossContext();
        binder.Bind<MissionsViewSignals.AssignKitten>().
            ToSingleton().CrossContext();
    }

    public override void Launch () {
        // The base launch runs first, so the context is fully started before the startup chain
        // begins.
        base.Launch ();
        // The start signal is taken from the injection binder. Dispatching it fires the command
        // chain bound in BindCommands. Because those bindings use Once, the chain runs only on the
        // first dispatch.
        RootContextStart rootContextStartupSignal =
            injectionBinder.GetInstance<RootContextStart> ();
        rootContextStartupSignal.Dispatch ();
    }
}

}    
