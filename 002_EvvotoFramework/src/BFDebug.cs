/*
 * Assertion and tracing helpers on top of Unity's log: a failed assert logs its optional reason as
 * an error, then throws AssertException, and Trace logs which method called it.
 */
using System.Diagnostics;
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;


namespace Evvoto.Framework
{
	public class AssertException : Exception
	{
		public AssertException ()
		{
		}
	}
	
	public class BFDebug
	{
		public BFDebug ()
		{
		}
		
		public static void AssertNotNull(object o, string reason=null)
		{
			Assert(o != null, reason);
		}
		
		public static void Assert(bool condition, string reason=null)
		{
			if (!condition)
			{
				if (reason != null)
				{
					Debug.LogError("******** ASSERTION Failed: " + reason);	
				}
				// Throws even when no reason is given; a null reason only skips the log line.
				throw new AssertException();
			}
		}
		
		public static void Trace()
		{
			StackTrace t = new StackTrace();
			if (t.GetFrames().Length > 0)
			{
				// Frame 0 is Trace itself, so frame 1 is its caller.
				var frame = t.GetFrame(1);
				Debug.Log(frame.GetMethod().DeclaringType.FullName + " " + frame.GetMethod());
			}
		}
		
		/// <summary>
		/// Calls to this method are compiled out unless DEBUG is defined.
		/// </summary>
		[Conditional("DEBUG")]
		public static void NotUsed(object theObject)
		{
		}
		
	}
}
