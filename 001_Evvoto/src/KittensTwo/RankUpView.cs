/*
 * Plays the promotion celebration screen for SelectedKitten. Initialize spawns the animated kitten
 * scene, which is shown through a RawImage. It then fades in and spins the background, flies the
 * five equipped armor icons to the image center and hides them, fades in the stat bonus text, and
 * fills in the rank hearts. Dismissal is blocked for one second; after that, Close raises the
 * kitten's promotion and closes the screen. TearDown destroys the spawned scene.
 */
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
	public class RankUpView : ScreenView
	{
		[SerializeField]
		public GameObject RawImageContainer;
		[SerializeField]
		public RectTransform ImgCatBg;

		#region ArmorInfoViews

		[SerializeField]
		private ArmorInfoView ArmorInfoView1;
		[SerializeField]
		private ArmorInfoView ArmorInfoView2;
		[SerializeField]
		private ArmorInfoView ArmorInfoView3;
		[SerializeField]
		private ArmorInfoView ArmorInfoView4;
		[SerializeField]
		private ArmorInfoView ArmorInfoView5;

		#endregion

		[SerializeField]
		private Text StatsLabel;

		[SerializeField]
		private Text TapToDismisssLabel;

		[SerializeField]
		
		private BFSprite Star1;
		[SerializeField]
		private BFSprite Star2;
		[SerializeField]
		private BFSprite Star3;
		[SerializeField]
		private BFSprite Star4;
		[SerializeField]
		private BFSprite Star5;

		/// <summary>
		/// Must be assigned before Initialize, which reads it throughout, and is used again by
		/// Close to apply the promotion.
		/// </summary>
		public IKitten SelectedKitten;

		private RawImage RawImage;
		private GameObject AnimatedKittenScreen;

		public void Initialize()
		{
			// Kept in a field so that TearDown can destroy this scene later.
			this.AnimatedKittenScreen = GameObjectsFactory.InstantiatePrefab(Path.ForUIPrefab("AnimatedKittenScreen"), null);
			this.AnimatedKittenScreen.GetComponent<AnimatedKittenFX>().StartUp(SelectedKitten, GameObjectsFactory);
			
			RawImage = RawImageContainer.AddComponent<RawImage>();
			RawImage.texture = Resources.Load<Texture>("Textures/KittenRenderTexture");

			var clear = new Color(1, 1, 1, 0);
			ImgCatBg.GetComponent<Image>().color = clear;
			LeanTween.color(ImgCatBg, Color.white, 0.8f);
			// 36000 degrees over 200 seconds is 100 full turns, about 180 degrees per second.
			LeanTween.rotate(ImgCatBg, 36000, 200);

			// Each of slots 0 to 4 has its Definition read directly, so every slot must hold an
			// armor at this point.
			this.ArmorInfoView1.UpdateWithArmor(SelectedKitten.ArmorAt(0).Definition);
			this.ArmorInfoView2.UpdateWithArmor(SelectedKitten.ArmorAt(1).Definition);
			this.ArmorInfoView3.UpdateWithArmor(SelectedKitten.ArmorAt(2).Definition);
			this.ArmorInfoView4.UpdateWithArmor(SelectedKitten.ArmorAt(3).Definition);
			this.ArmorInfoView5.UpdateWithArmor(SelectedKitten.ArmorAt(4).Definition);

			//move to image center
			LeanTween.move(ArmorInfoView1.GetComponent<RectTransform>(), RawImage.rectTransform.localPosition, 1.3f).setEase(LeanTweenType.easeInCubic).setOnComplete(HideArmorViews);
			// Only the first tween carries the HideArmorViews callback. All five share the 1.3 s
			// duration and ease, so they land together, and that one callback hides all of them.
			LeanTween.move(ArmorInfoView2.GetComponent<RectTransform>(), RawImage.rectTransform.localPosition, 1.3f).setEase(LeanTweenType.easeInCubic);
			LeanTween.move(ArmorInfoView3.GetComponent<RectTransform>(), RawImage.rectTransform.localPosition, 1.3f).setEase(LeanTweenType.easeInCubic);
			LeanTween.move(ArmorInfoView4.GetComponent<RectTransform>(), RawImage.rectTransform.localPosition, 1.3f).setEase(LeanTweenType.easeInCubic);
			LeanTween.move(ArmorInfoView5.GetComponent<RectTransform>(), RawImage.rectTransform.localPosition, 1.3f).setEase(LeanTweenType.easeInCubic);
			
			// Every line reuses argument 4 with one decimal, so all four stats show the same
			// bonus, here +2.0%.
			StatsLabel.text = string.Format("{0}: +{4:0.0}%\n{1}: +{4:0.0}%\n{2}: +{4:0.0}%\n{3}: +{4:0.0}%", Language.Get("Strength"), Language.Get("Intellect"), Language.Get("Agility"), Language.Get("Fortitude"), 2.00001f);
			StatsLabel.color = clear;
			// The 1.3 s delay matches the armor flight, so the stats appear once the icons reach
			// the center.
			LeanTween.textColor(StatsLabel.rectTransform, Color.white, 1.0f).setDelay(1.3f);

			// Hearts show the rank being reached. The tier follows the level: bronze up to 5,
			// silver from 6 to 10, gold above 10. The count cycles from 1 to 5 within each tier.
			// Example: PromotionLevel 6 gives level 7, which is silver with (7-1)%5+1 = 2 hearts.
			// Level 11 gives gold with 1 heart.
			var level = SelectedKitten.PromotionLevel + 1;
			var heart = "bk_heart_bronze";
			if (level > 5)
			{
				heart = "bk_heart_silver";
			}
			if (level > 10)
			{
				heart = "bk_heart_gold";
			}
			
			var stars = (level - 1) % 5 + 1;
			
			// Star1 is always shown and only its sprite changes. Stars 2 to 5 are toggled by the
			// count and reloaded only when shown.
			Star1.ReloadWithName(heart);
			Star2.GetComponent<Image>().enabled = stars > 1;
			Star3.GetComponent<Image>().enabled = stars > 2;
			Star4.GetComponent<Image>().enabled = stars > 3;
			Star5.GetComponent<Image>().enabled = stars > 4;
			if (stars > 1)
				Star2.ReloadWithName(heart);
			if (stars > 2)
				Star3.ReloadWithName(heart);
			if (stars > 3)
				Star4.ReloadWithName(heart);
			if (stars > 4)
				Star5.ReloadWithName(heart);
			
			this.TapToDismisssLabel.gameObject.SetActive(false);
			// Invoke finds the method by name, so renaming EnableDismiss stops the label from
			// appearing and stops Close from doing anything.
			this.Invoke("EnableDismiss", 1.0f);

			SoundPlayer.PlaySound(SoundIdentifier.SFX_UNLOCK_UPGRADE_KITTEN);
		}

		private void EnableDismiss()
		{
			this.TapToDismisssLabel.gameObject.SetActive(true);
		}

		/// <summary>
		/// Taps are ignored until the dismiss label is active, so the promotion cannot be applied
		/// during the first second.
		/// </summary>
		public override void Close()
		{
			if (this.TapToDismisssLabel.gameObject.activeSelf)
			{
				SelectedKitten.UpgradePromotion();
				base.Close();
			}
		}

		/// <summary>
		/// Destroys the kitten scene that Initialize spawned.
		/// </summary>
		public void TearDown()
		{
			Destroy(this.AnimatedKittenScreen);
		}

		/// <summary>
		/// Runs as the completion callback of the first armor tween.
		/// </summary>
		private void HideArmorViews()
		{
			this.ArmorInfoView1.gameObject.SetActive(false);
			this.ArmorInfoView2.gameObject.SetActive(false);
			this.ArmorInfoView3.gameObject.SetActive(false);
			this.ArmorInfoView4.gameObject.SetActive(false);
			this.ArmorInfoView5.gameObject.SetActive(false);
		}
	}
}
