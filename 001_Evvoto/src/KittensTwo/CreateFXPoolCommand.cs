/*
 * Creates the particle pool once: when no binding exists, it instantiates the pool prefab, renames
 * it and binds its ParticleSystemsPool component as an injectable value.
 */
namespace Evvoto.KittensTwo
{
	using UnityEngine;
	using strange.extensions.command.impl;
	using Evvoto.Framework;
	
	public class CreateFXPoolCommand : Command
	{
		[Inject] public IGameObjectsFactory GameObjectsFactory { get; set; }

		public override void Execute()
		{
			// The binding check makes later runs do nothing while a pool is still bound.
			if (injectionBinder.GetBinding<ParticleSystemsPool>() == null)
			{
				string name = Path.ForParticlePrefab("ParticleSystemsPool");
				GameObject fxPoolGO = GameObjectsFactory.InstantiatePrefab(name, null);
				fxPoolGO.name = "FX Pool";
				injectionBinder.Bind<ParticleSystemsPool>().ToValue(fxPoolGO.GetComponent<ParticleSystemsPool>());
			}
		}
	}
}
