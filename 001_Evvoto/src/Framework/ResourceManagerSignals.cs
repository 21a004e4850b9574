/*
 * Holds one signal that passes a ResourceUpdate to its listeners.
 */
using strange.extensions.signal.impl;

namespace Evvoto.Framework
{
	public static class ResourceManagerSignals
	{
		public class ResourceUpdatedSignal : Signal<ResourceUpdate> {}
	}
}
