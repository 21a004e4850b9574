/*
 * Records finished tutorial steps as single numbers, code × 100 + step, so code 4 step 2 is stored
 * as 402, and reports each finish to analytics.
 */
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Tutorials :ITutorials
	{

		#region Stored Properties

		[SerializedBasicType]
		public List<uint> FinishedTutorials{ get; set; }

		#endregion

		#region Dependencies		
		[Inject]
		public IAnalyticsHub AnalyticsHub{ get; set; }
		
		#endregion

		#region Public API

		public Tutorials() : base()
		{
			FinishedTutorials = new List<uint>();
		}

		#region ITutorials implementation

		public void FinishedTutorial (uint code, uint step)
		{
			// Asserts the step was not recorded before; the list itself would accept a duplicate.
			BFDebug.Assert( !FinishedTutorials.Contains( code * 100 + step) );
			FinishedTutorials.Add( code * 100 + step );

			AnalyticsHub.NewEvent( "FinishTutorial", new Dictionary<string, object>(){ {"Code", code}, {"Step", step } });

		}

		public bool HasFinishedTutorial (uint code, uint step)
		{
			return FinishedTutorials.Contains(code * 100 + step);
		}
			#endregion
		#endregion
	}
}
