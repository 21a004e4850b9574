/*
 * Shows the rarity-up screen for SelectedKitten. It reuses the rank-up screen's kitten scene,
 * background fade and spin, and delayed dismissal, but shows a rarity title and stat text instead
 * of armor and hearts. Unlike rank-up, Close only closes the screen and changes no kitten data.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class RarityUpView : ScreenView
	{
		[SerializeField]
		public GameObject RawImageContainer;
		[SerializeField]
		public RectTransform ImgCatBg;

		[SerializeField]
		private Text RarityLabel;

		[SerializeField]
		private Text StatsLabel;

		[SerializeField]
		private Text TapToDismisssLabel;
		
		public IKitten SelectedKitten;

		private RawImage RawImage;
		private GameObject AnimatedKittenScreen;

		public void Initialize()
		{
			this.AnimatedKittenScreen = GameObjectsFactory.InstantiatePrefab(Path.ForUIPrefab("AnimatedKittenScreen"), null);
			this.AnimatedKittenScreen.GetComponent<AnimatedKittenFX>().StartUp(SelectedKitten, GameObjectsFactory);
			
			RawImage = RawImageContainer.AddComponent<RawImage>();
			RawImage.texture = Resources.Load<Texture>("Textures/KittenRenderTexture");

			var clear = new Color(1, 1, 1, 0);
			ImgCatBg.GetComponent<Image>().color = clear;
			LeanTween.color(ImgCatBg, Color.white, 0.8f);
			LeanTween.rotate(ImgCatBg, 36000, 200);

			// The key is built from the evolution level; for example, level 3 looks up "Rarity_3".
			// The label takes the kitten's EvolutionColor.
			RarityLabel.text = Language.Get("Rarity_" + this.SelectedKitten.EvolutionLevel);
			RarityLabel.color = SelectedKitten.EvolutionColor;

			// All four lines show the same argument with one decimal, so each reads +5.0%. The
			// fade starts after 0.3 s.
			StatsLabel.text = string.Format("{0}: +{4:0.0}%\n{1}: +{4:0.0}%\n{2}: +{4:0.0}%\n{3}: +{4:0.0}%", Language.Get("Strength"), Language.Get("Intellect"), Language.Get("Agility"), Language.Get("Fortitude"), 5.00001f);
			StatsLabel.color = clear;
			LeanTween.textColor(StatsLabel.rectTransform, Color.white, 1.0f).setDelay(0.3f);

			this.TapToDismisssLabel.gameObject.SetActive(false);
			this.Invoke("EnableDismiss", 1.0f);

			SoundPlayer.PlaySound(SoundIdentifier.SFX_UNLOCK_UPGRADE_KITTEN);
		}

		private void EnableDismiss()
		{
			this.TapToDismisssLabel.gameObject.SetActive(true);
		}

		/// <summary>
		/// Taps are ignored until EnableDismiss, which is invoked by name after one second,
		/// activates the label.
		/// </summary>
		public override void Close()
		{
			if (this.TapToDismisssLabel.gameObject.activeSelf)
			{
				base.Close();
			}
		}

		public void TearDown()
		{
			Destroy(this.AnimatedKittenScreen);
		}
	}
}
