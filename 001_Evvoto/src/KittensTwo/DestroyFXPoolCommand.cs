/*
 * Undoes CreateFXPoolCommand: when a pool is bound, it destroys the pool's game object if the
 * instance is non-null and then removes the binding.
 */
namespace Evvoto.KittensTwo
{
	using strange.extensions.command.impl;
	using Evvoto.Framework;
	
	public class DestroyFXPoolCommand : Command
	{
		[Inject] public IGameObjectsFactory GameObjectsFactory { get; set; }

		public override void Execute()
		{
			if (injectionBinder.GetBinding<ParticleSystemsPool>() != null)
			{
				ParticleSystemsPool fxPool = injectionBinder.GetInstance<ParticleSystemsPool>();
				if (fxPool != null) UnityEngine.Object.Destroy(fxPool.gameObject);
				injectionBinder.Unbind<ParticleSystemsPool>();
			}
		}
	}
}
