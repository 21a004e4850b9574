/*
 * Displays the selected squad kitten through a RawImage bound to a render texture. Initialize adds
 * the RawImage and a CosmeticBreadSpawner, and must run before UpdateWithKitten, which uses the
 * spawner. Each update replaces the spawned kitten scene, and TearDown destroys the last one.
 */
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class SquadKittenView : InjectedView
	{
		private IKitten SelectedKitten;

		private RawImage RawImage;
		private GameObject AnimatedKittenScreen;

		public SquadKittenView() {}

		private CosmeticBreadSpawner CosmeticBreadSpawner { get; set; }

		public void Initialize()
		{
			RawImage = this.gameObject.AddComponent<RawImage>();
			RawImage.texture = Resources.Load<Texture>("Textures/SquadKittenRenderTexture");
			this.CosmeticBreadSpawner = this.gameObject.AddComponent<CosmeticBreadSpawner>();
		}

		public void UpdateWithKitten(IKitten k)
		{
			// The previous scene is destroyed first so that only one exists at a time. Passing
			// null leaves no scene, but SelectedKitten keeps the previous kitten.
			if (AnimatedKittenScreen != null)
			{
				Destroy(AnimatedKittenScreen);
				AnimatedKittenScreen = null;
			}

			if (k != null)
			{
				SelectedKitten = k;
				this.AnimatedKittenScreen = GameObjectsFactory.InstantiatePrefab(Path.ForUIPrefab("SquadAnimatedKittenScreen"), null);
				this.AnimatedKittenScreen.GetComponent<SquadAnimatedKittenFX>().StartUp(SelectedKitten, GameObjectsFactory);

				var body = this.AnimatedKittenScreen.GetComponent<SquadAnimatedKittenFX>().Kitten.GetComponent<KittenBody>();
				this.CosmeticBreadSpawner.CreateBread(k.BreadCode, body);
				// The kitten body's mesh moves to layer 10 after the bread has been attached.
				body.SetMeshToLayer(10);
			}
		}

		public void TearDown()
		{
			if (AnimatedKittenScreen != null)
			{
				Destroy(this.AnimatedKittenScreen);
			}
		}
	}
}
