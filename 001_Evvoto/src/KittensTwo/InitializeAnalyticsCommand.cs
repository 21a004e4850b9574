/*
 * Registers a Unity Analytics tool with the injected analytics hub and then starts the hub.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;
using strange.extensions.command.impl;
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.Events;

namespace Evvoto.KittensTwo
{
	public class InitializeAnalyticsCommand : Command
	{
		#region Injects
		[Inject]                   public IAnalyticsHub                					Hub {get;set;}
		#endregion

		public override void Execute() 
		{
			// The tool is added before Start, so the hub already holds it when it starts.
			var tool = new UnityAnalyticsImpl ();
			Hub.AddTool (tool);
			Hub.Start ();
		}
	}
}
