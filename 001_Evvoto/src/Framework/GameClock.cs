/*
 * Reports the current time by forwarding to the injected IUnbiasedTime, which must be injected
 * before Now is read.
 */
using System;

namespace Evvoto.Framework
{
	public class GameClock : IGameClock
	{
		public GameClock ()
		{
		}

		[Inject]
		public IUnbiasedTime UnbiasedTime {get;set;}

		public DateTime Now 
		{ 
			get 
			{ 
				return UnbiasedTime.Now;
			}
		}
	}
}
