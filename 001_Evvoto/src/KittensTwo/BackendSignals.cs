/*
 * Payload-free signals for requesting merchant data, reporting its success, and two backend error
 * cases.
 */
using strange.extensions.signal.impl;

namespace Evvoto.KittensTwo
{
	public static class BackendSignals
	{
		public class LoadMerchantData : Signal {}
		public class SuccessLoadingMerchantData : Signal {}
		public class ErrorInSaveGameProgress : Signal {}
		public class ErrorInGetMerchantData : Signal {}
	}
}
