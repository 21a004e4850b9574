/*
 * A command whose Execute only writes a fixed line to the Unity console.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;
using strange.extensions.command.impl;

using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class CreateCrossContextObjectsCommand : Command
	{
		#region Injects
		/// <summary>
		/// The binder fills these six injections when it builds the command. Each interface must
		/// therefore be bound in the context, or injection fails before Execute runs.
		/// </summary>
		[Inject]                   public IGUIDInstanceProvider                		Provider {get;set;}
		[Inject]                   public IStoreDelegate                				StoreDelegate {get;set;}
		[Inject]                   public IEntitiesFactory            					EntitiesFactory {get;set;}
		[Inject]                   public IBackend										Backend {get;set;}
		[Inject]                   public IDefinitionsContainerLoader                   Loader {get;set;}
		[Inject]                   public IGameProgressUpdater                   		Updater { get;set;}
		#endregion

		public override void Execute() 
		{
			UnityEngine.Debug.Log ("Executed !!************)");
		}
	}
}
