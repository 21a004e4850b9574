/*
 * A fixed-size pickup that, when collected, plays the heart sound, spawns a "Collect Heart"
 * particle effect at its own position and dispatches HeartPickedUp.
 */
namespace Evvoto.KittensTwo
{
	using UnityEngine;
	using Evvoto.Framework;

	public class HeartPickup : Pickup
	{
		[Inject] public BattleViewSignals.HeartPickedUp HeartPickedUp { get; set; }

		protected override float BaseScale
		{
			get { return 5.5f; }
		}

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void OnCollect()
		{
			base.OnCollect();

			SoundPlayer.PlaySound(SoundIdentifier.COLLECT_HEART);

			GameObject vfx = GameObjectsFactory.InstantiatePrefab(Evvoto.Framework.Path.ForParticlePrefab("Collect Heart"), null);
			// The effect is placed at the heart's current position, which is where it came to rest
			// or was tapped.
			vfx.transform.position = transform.position;

			ParticleControl control = vfx.GetComponent<ParticleControl>();
			control.Play();

			HeartPickedUp.Dispatch();
		}
	}
}
