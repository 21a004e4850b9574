using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo {

	/// <summary>
	/// Save game command.
	/// </summary>
	public class SaveGameCommand : strange.extensions.command.impl.Command {

		/// <summary>
		/// Gets or sets the version of the game.
		/// </summary>
		/// <value>The game version.</value>
		[Inject]
		public IGameVersion GameVersion { get; set; }

		/// <summary>
		/// Gets or sets the game loader.
		/// </summary>
		/// <value>The game loader.</value>
		[Inject]
		public IGameLoader GameLoader { get; set; }

		/// <summary>
		/// Gets or sets the progress.
		/// </summary>
		/// <value>The progress.</value>
		[Inject]
		public IKTGameProgress Progress { get; set; }

		/// <summary>
		/// Gets or sets the signal error saving.
		/// </summary>
		/// <value>The signal error saving.</value>
		[Inject]
		public GameLoaderSignals.ErrorSavingGame SignalErrorSaving { get; set; }

		/// <summary>
		/// Gets or sets the signal game saved.
		/// </summary>
		/// <value>The signal game saved.</value>
		[Inject]
		public GameLoaderSignals.GameSaved SignalGameSaved { get; set; }

		/// <summary>
		/// Execute the command.
		/// </summary>
		public override void Execute() {
			// Any exception, including a failed assertion, is caught below and reported as
			// ErrorSavingGame instead of propagating.
			BFDebug.Trace();
			try {
				BFDebug.AssertNotNull(Progress);
				BFDebug.AssertNotNull(Progress.Hero);
				BFDebug.AssertNotNull(Progress.Inventory);
				BFDebug.AssertNotNull(Progress.Settings);
				BFDebug.AssertNotNull(Progress.World);
				// The current location and region must be set before saving.
				BFDebug.AssertNotNull(Progress.World.CurrentLocation);
				BFDebug.AssertNotNull(Progress.World.CurrentRegion);
				BFDebug.AssertNotNull(Progress.Bank);
				BFDebug.AssertNotNull(Progress.Merchant);

				// The running game version is stamped into the progress before it is written.
				Progress.GameVersion = GameVersion.Version;

				GameLoader.SaveGame(Progress);

				// Dispatched only after SaveGame returns without throwing.
				SignalGameSaved.Dispatch();
			} catch(System.Exception e) {
				Debug.LogError("Exception saving game: " + e);
				SignalErrorSaving.Dispatch();
			}
		}

	} //SaveGameCommand
} //namespace
