/*
 * Holds a single payload-free signal for a button tap.
 */
using strange.extensions.signal.impl;

namespace Evvoto.Framework
{
	public static class UISignals
	{
		public class ButtonTapped : Signal {}
	}
}
