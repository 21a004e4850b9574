/*
 * Plays a reveal for SelectedKitten, which must be set before Initialize. It spawns an animated
 * kitten scene, shows a render texture through a RawImage, spins a fading-in background, and shows
 * the kitten's rarity and breed. Dismissal is locked for the first second: Close does nothing
 * until the tap-to-dismiss label appears. TearDown destroys the spawned scene when the screen is
 * removed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class KittenUnlockView : ScreenView
    {
        #region Shortucts

        [SerializeField]
        public GameObject RawImageContainer;
        [SerializeField]
        public RectTransform ImgCatBg;
        [SerializeField]
        private Text RarityLabel;
        [SerializeField]
        private Text NameLabel;
        [SerializeField]
        private Text TapToDismisssLabel;

        #endregion

        #region Public Properties

        public IKitten SelectedKitten;

        #endregion

        #region Private Properties

        private RawImage RawImage;
        /// <summary>
        /// The scene created in Initialize, kept so that TearDown can destroy it.
        /// </summary>
        private GameObject AnimatedKittenScreen;

        #endregion

        #region Properties

        [Inject]
        public KittenUnlockViewSignals.Closed SignalClosed { get; set; }

        #endregion

        #region Public Operations

        public void Initialize()
        {
            AnimatedKittenScreen = GameObjectsFactory.InstantiatePrefab (Framework.Path.ForUIPrefab ("AnimatedKittenScreen"));
			AnimatedKittenScreen.GetComponent<AnimatedKittenFX> ().StartUp (SelectedKitten, GameObjectsFactory);

            RawImage = RawImageContainer.AddComponent<RawImage>();
            RawImage.texture = Resources.Load<Texture>("Textures/KittenRenderTexture");


            // The background starts fully transparent and fades to white over 0.8 seconds.
            // Meanwhile it rotates 36000 degrees over 200 seconds, which is 180 degrees per second
            // or 100 full turns.
            ImgCatBg.GetComponent<Image>().color = new Color(1,1,1,0);
            LeanTween.color(ImgCatBg, Color.white, 0.8f);
            LeanTween.rotate(ImgCatBg, 36000f, 200);


            
            RarityLabel.text = Language.Get("Rarity_" + SelectedKitten.EvolutionLevel);
            RarityLabel.color = SelectedKitten.EvolutionColor;

            NameLabel.text = SelectedKitten.Definition.Breed;

            TapToDismisssLabel.gameObject.SetActive(false);
            // Invoke looks EnableDismiss up by name, so renaming that method silently breaks the
            // delay.
            Invoke("EnableDismiss", 1f);

            SoundPlayer.PlaySound(SoundIdentifier.SFX_UNLOCK_UPGRADE_KITTEN);
        }

        private void EnableDismiss()
        {
            TapToDismisssLabel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Close requests before the label shows are ignored. Once it is visible, Closed is
        /// dispatched and the base close runs.
        /// </summary>
        public override void Close()
        {
            if(TapToDismisssLabel.gameObject.activeSelf)
            {
                SignalClosed.Dispatch();
                base.Close();
            }
        }

        public void TearDown()
        {
			UnityEngine.Object.Destroy (AnimatedKittenScreen);
        }

        #endregion


       
    }
}
