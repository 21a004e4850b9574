/*
 * Creates a "Sound Player" game object, adds a SoundPlayer component to it and binds that
 * component as ISoundPlayer.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class InitializeSoundCommand : Command
	{
		#region Injects
		[Inject]                   public IGameObjectsFactory               GameObjectsFactory {get;set;}
		#endregion

		public override void Execute()
		{
			GameObject go = this.GameObjectsFactory.CreateGameObject("Sound Player");
			var player = go.AddComponent<SoundPlayer>();
			// ToValue binds this one component instance, and CrossContext shares the binding with
			// other contexts, so every ISoundPlayer injection there gets this same player.
			this.injectionBinder.Bind<ISoundPlayer>().ToValue(player).CrossContext();

		}
	}
}
