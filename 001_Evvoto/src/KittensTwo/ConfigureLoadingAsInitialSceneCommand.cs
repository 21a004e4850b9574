/*
 * Takes an IScene from the injection binder, names it "Loading" and gives it to the navigator as
 * the scene it starts from.
 */
using Evvoto.Framework;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class ConfigureLoadingAsInitialSceneCommand : Command
	{
		#region Injects
		[Inject]                   public IScenesNavigator      Navigator   { get; set; }
		#endregion

		public override void Execute() 
		{
			// The scene's binding decides whether this call returns a new object or a shared one.
			var loadingScene = injectionBinder.GetInstance<IScene>();
			loadingScene.Name = "Loading";
			BFDebug.AssertNotNull (loadingScene);
			this.Navigator.SetInitialScene (loadingScene);
		}
	}
}
