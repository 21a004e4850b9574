/*
 * Test menu for launching a battle in test mode. OpenBattle runs it at normal speed, and
 * OpenFastBattle runs it at four times speed by setting Time.timeScale before dispatching
 * OpenBattleInTestMode.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class HomeTestingView : ScreenView
	{
		[Inject] public ScenesSignals.OpenBattleInTestMode SignalOpenBattleInTestMode { get; set; }

		[SerializeField] Dropdown PlayerK1;
		[SerializeField] Dropdown PlayerK2;
		[SerializeField] Dropdown PlayerK3;
		[SerializeField] Dropdown PlayerK4;
		[SerializeField] Dropdown EnemyK1;
		[SerializeField] Dropdown EnemyK2;
        [SerializeField] Dropdown EnemyK3;
        [SerializeField] Dropdown EnemyK4;

		public void OpenBattle()
		{
			Time.timeScale = 1;
			GoToBattle();
		}

		public void OpenFastBattle()
		{
			Time.timeScale = 4;
			GoToBattle();
		}

		private void GoToBattle()
		{
			SignalOpenBattleInTestMode.Dispatch();
		}
	}
}
