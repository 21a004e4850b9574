using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class KittenHudView : InjectedView
	{
		public IBattleKitten Kitten { get; set; }
		public int Slot { get; set; }
		
		[SerializeField] protected ProgressBar HitPointsPB;

		/// <summary>
		/// Updates the hit points bar.
		/// </summary>
		public void UpdateHitPoints()
		{
			BFDebug.AssertNotNull(this.Kitten);
			// Gives a fraction from 0 to 1, for example 30 of 120 gives 0.25. The float casts
			// avoid integer division, which would give 0.
			HitPointsPB.CurrentProgress = (float)this.Kitten.HitPoints / (float)this.Kitten.TotalHitPoints;
		}
		
		/// <summary>
		/// Full HUD redraw.
		/// </summary>
		public virtual void Redraw()
		{
		}
	}
}
