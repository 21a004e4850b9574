using Evvoto.Framework;
using System;

namespace Evvoto.KittensTwo {
	/// <summary>
	/// Open screen command.
	/// </summary>
	public class OpenScreenCommand : strange.extensions.command.impl.Command {

		/// <summary>
		/// Gets or sets the type of the screen.
		/// </summary>
		/// <value>The type of the screen.</value>
		[Inject]
		public virtual Type ScreenType { get; set; }

		/// <summary>
		/// Gets or sets the screen.
		/// </summary>
		/// <value>The screen.</value>
		[Inject]
		public IScreen Screen { get; set; }

		/// <summary>
		/// Execute the command.
		/// </summary>
		public override void Execute() {
			// ScreenType is virtual so a subclass can supply a fixed type instead of the injected
			// one.
			Screen.Open(ScreenType);
		}
	} //OpenScreenCommand
} //namespace
