/*
 * Reports reachability from Unity's Application.internetReachability: true over carrier data or a
 * local area network, and false in every other case.
 */
using UnityEngine;

namespace Evvoto.Framework
{
	public class Network : INetwork
	{
		public Network ()
		{
		}

		public bool IsInternetAvailable
		{
			get
			{
				switch (UnityEngine.Application.internetReachability)
				{
					case NetworkReachability.ReachableViaCarrierDataNetwork:
						return true;
					case NetworkReachability.ReachableViaLocalAreaNetwork:
						return true;
					default:
						return false;
				}
			}
		}
	}
}
