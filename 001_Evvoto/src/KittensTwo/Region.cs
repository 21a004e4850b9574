/*
 * Region entity adding one persisted counter, ChestsOpenedWithoutTreats, to its definition-backed
 * base.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Region : GameEntity<RegionDef>, IGameEntity<RegionDef>, IRegion

	{

		#region Stored Properties

		[SerializedBasicType]
		public uint ChestsOpenedWithoutTreats{ get; set; }

		#endregion


		#region Public API

		public Region() : base()
		{
		}

		#endregion

	}


}
