/*
 * Payload-free signals for a volume change, settings closing and a restore-transactions tap.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class SettingsViewSignals
	{
		public class VolumeChanged : Signal {}
		public class SettingsClosed : Signal {}
		public class RestoreTransactionsTapped : Signal { }
	}
}
