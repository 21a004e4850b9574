/*
 * Holds one payload-free signal for the loading view finishing its progress display.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class LoadingViewSignals
	{
		public class FinishedShowingProgress : Signal {}
	}
}
