/*
 * Holds one payload-free signal for the kitten unlock view closing.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class KittenUnlockViewSignals
	{
		public class Closed : Signal{}
	}
}
