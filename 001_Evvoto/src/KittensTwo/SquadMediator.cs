/*
 * Connects SquadView to game signals. HUD taps, kitten, hero and inventory armor updates, and the
 * show-ranks request are each forwarded to a matching view method. Every listener added in
 * OnRegister is removed in OnRemove before base removal, so the view stops receiving signals once
 * the mediator is removed.
 */
using static Evvoto.KittensTwo.BattleHudSignals;
using strange.extensions.mediation.impl;
using static Evvoto.KittensTwo.ModelSignals;
using static Evvoto.KittensTwo.SquadViewSignals;


namespace Evvoto.KittensTwo
{
	public class SquadMediator : EventMediator
	{
		[Inject]
		public IHero Hero {get;set;}

		[Inject]
		public SquadView View { get; set; }

		[Inject]
		public SmallKittenHudInteracts SignalHudInteracts {get;set;}

		[Inject]
		public KittenUpdated SignalKittenUpdated {get;set;}

		[Inject]
		public HeroUpdated SignalHeroUpdated {get;set;}

		[Inject]
		public ShowRanks ShowRanksSignal {get;set;}

		[Inject]
		public InventoryArmorUpdated SignalArmorUpdated {get;set;}

		public override void OnRegister()
		{
			base.OnRegister();

			this.SignalHudInteracts.AddListener(OnInteract);
			this.SignalKittenUpdated.AddListener(OnKittenUpdated);
			this.ShowRanksSignal.AddListener(OnShowRanks);
			this.SignalHeroUpdated.AddListener(OnHeroUpdated);
			this.SignalArmorUpdated.AddListener(OnArmorUpdated);

			// Listeners are attached before View.Initialize runs, so any signal dispatched during
			// initialization already reaches the view.
			this.View.Initialize();
		}

		public override void OnRemove()
		{
			this.SignalHudInteracts.RemoveListener(OnInteract);
			this.SignalKittenUpdated.RemoveListener(OnKittenUpdated);
			this.ShowRanksSignal.RemoveListener(OnShowRanks);
			this.SignalHeroUpdated.RemoveListener(OnHeroUpdated);
			this.SignalArmorUpdated.RemoveListener(OnArmorUpdated);
			
			base.OnRemove();
		}

		/// <summary>
		/// Passes the definition of the tapped HUD's kitten, rather than an IKitten, to
		/// View.KittenUpdated.
		/// </summary>
		public void OnInteract(SmallKittenHudView smallKittenHudView)
		{
			this.View.KittenUpdated(smallKittenHudView.KittenInfo.Definition);
		}

		protected void OnKittenUpdated(IKitten k)
		{
			this.View.KittenUpdated(k);
		}

		protected void OnHeroUpdated()
		{
			this.View.OnHeroUpdated();
		}

		protected void OnShowRanks()
		{
			this.View.FilterRanks();
		}

		protected void OnArmorUpdated()
		{
			this.View.OnArmorUpdated();
		}

	}
}
