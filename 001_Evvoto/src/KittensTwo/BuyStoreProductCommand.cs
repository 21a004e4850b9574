/*
 * Starts a store purchase of the injected product. It then logs a BuyProduct analytics event with
 * the product id and hero level, and plays the purchase sound.
 */
using UnityEngine;
using Evvoto.Framework;
using Evvoto.Framework.Store;
using System.Collections.Generic;
using Evvoto.KittensTwo;
using strange.extensions.context.api;

namespace Evvoto.KittensTwo
{
	public class BuyStoreProductCommand : strange.extensions.command.impl.Command {

		[Inject] public IStoreProduct Product { get; set; }
		[Inject] public IMessagePopup Popup { get; set; } 
		[Inject] public IStore Store { get; set; }
		[Inject] public IHero Hero { get; set; }
		[Inject] public IAnalyticsHub AnalyticsHub { get; set; }
		[Inject] public ISoundPlayer SoundPlayer { get; set; }

		public override void Execute () {
			BFDebug.AssertNotNull(Store);
			BFDebug.AssertNotNull(Product);
			
			Store.BuyProduct(Product);

			AnalyticsHub.NewEvent("BuyProduct", new Dictionary<string, object> {
				{"Product", Product.Id},
				{"HeroLevel", Hero.Level}
			});

			// The sound plays right after the purchase request is made, before any store result is
			// known.
			SoundPlayer.PlaySound(SoundIdentifier.SFX_PURCHASE);
		}
	}
}
