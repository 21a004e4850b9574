/*
 * Two IUnbiasedTime implementations that both return the local system time from DateTime.Now,
 * either of which can back GameClock.
 */
using System;
using UnityEngine;

namespace Evvoto.Framework
{
	public class TestUnbiasedTime : IUnbiasedTime
	{
		public TestUnbiasedTime ()
		{
		}

		#region IUnbiasedTime implementation
		public System.DateTime Now 
		{ 
			get 
			{ 
				return DateTime.Now;
			}
		}
		#endregion
	}

	public class GameObjectBasedUnbiasedTime : IUnbiasedTime
	{
		public GameObjectBasedUnbiasedTime ()
		{
		}
		
		#region IUnbiasedTime implementation
		public System.DateTime Now
		{ 
			get 
			{ 
				return DateTime.Now;
			}
		}
		#endregion
	}
}
