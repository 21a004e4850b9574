/*
 * Pause screen that freezes scaled game time while enabled and offers resume, settings and
 * escape-from-battle actions through injected signals.
 */
using UnityEngine;
using strange.extensions.context.api;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class PauseView : ScreenView
	{
		/// <summary>
		/// Gets or sets the settings tapped signal.
		/// </summary>
		/// <value>The settings tapped signal.</value>
		[Inject] public MenuSignals.SettingsTapped SettingsTappedSignal { get; set; }

		[Inject] public BattleSignals.EscapeBattleButtonTapped EscapeBattleSignal { get; set; }

		protected override void OnEnable ()
		{
			base.OnEnable();
			
			Time.timeScale = 0;
		}
		
		protected override void OnDisable ()
		{
			base.OnDisable();
			
			// Restores timeScale to 1 rather than to whatever it was before the pause opened.
			Time.timeScale = 1;
		}
		
		public void Resume()
		{
			Close();
		}

		public void Settings()
		{
			SettingsTappedSignal.Dispatch();
		}

		public void Escape()
		{
			Close();

			EscapeBattleSignal.Dispatch();
		}
	}
}
