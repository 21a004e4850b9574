/*
 * Attaches a TrailFXHolder to the tail bone and both front-leg bones of a kitten's rig, then
 * starts or ends trails on every holder of a requested TrailType. Setup must run once the kitten's
 * bones exist.
 */
using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class KittenTrail
	{
		//
		// Properties
		//
		private List<TrailFXHolder> Holders { get; set; }
		private BattleKittenView KittenView { get; set; }
		

		public KittenTrail(BattleKittenView kv)
		{
			KittenView = kv;
			Holders = new List<TrailFXHolder>();

		}

		public void Setup()
		{
			// Each path must exist: Find returns null for a missing bone and the .transform access
			// fails before CreateHolder's assert.
			Transform t = KittenView.transform.Find("PIVOT/BONE_core/BONE_pelvis/BONE_tail_0/BONE_tail_1/BONE_tail_2").transform;
			CreateHolder(t, TrailType.TAIL);

			t = KittenView.transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_R/BONE_leg_FR_0/BONE_leg_FR_1").transform;
			CreateHolder(t, TrailType.CLAW_RIGHT);

			t = KittenView.transform.Find("PIVOT/BONE_core/BONE_spine_0/BONE_spine_1/BONE_clav_L/BONE_leg_FL_0/BONE_leg_FL_1").transform;
			CreateHolder(t, TrailType.CLAW_LEFT);
		}


		public void CreateHolder(Transform transform, TrailType trailType)
		{
			BFDebug.AssertNotNull(transform);
			
			TrailFXHolder holder = transform.gameObject.AddComponent<TrailFXHolder>();
			holder.TrailType = trailType;
			holder.KittenView = KittenView;
			
			Holders.Add(holder);
		}


		public void StartTrail(TrailType type)
		{
			// Every holder with the type is triggered, so calling Setup twice makes each trail
			// start twice.
			foreach (TrailFXHolder h in Holders)
			{
				if (h.TrailType == type)
				{
					h.CreateTrail();
				}
			}
		}
		
		
		public void EndTrail(TrailType type)
		{
			foreach (TrailFXHolder h in Holders)
			{
				if (h.TrailType == type)
				{
					h.KillTrail();
				}
			}
		}
	}
}
