using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// One mission run by up to three pets; the cooldown counter tracks time until it completes.
	/// </summary>
	public class Mission : GameEntity<MissionDef>, IMission
	{
		public Mission ()
		{
		}

		[SerializedAssociation]
		public IKitten Kitten1 { get; set; }
		
		[SerializedAssociation]
		public IKitten Kitten2 { get; set; }
		
		[SerializedAssociation]
		public IKitten Kitten3 { get; set; }

		[SerializedAssociation]
		[Inject]
		public ITimedCounter CooldownCounter { get; set; }

		#region IMission implementation
		
		public uint RemainingTime {
			get {
				// The counter tops out at 1, so Value 1 means the mission has finished and no time
				// remains.
				return (CooldownCounter.Value == 0) ? CooldownCounter.SecondsUntilNextIncrease : 0;
			}
		}

		public void Start()
		{
			BFDebug.Assert(ReadyToStart);
			// Start mission timer.
			CooldownCounter.Configure(1,(uint)(Definition.Duration * 60));
			CooldownCounter.Reset();
		}

		public bool ContainsKitten(IKitten k)
		{
			return (Kitten1 == k) || (Kitten2 == k) || (Kitten3 == k);
		}

		public bool ReadyToStart {
			get {
				// Slots fill in order: Kitten1 is always required, and the later slots only when
				// the definition needs that many pets.
				if(( Kitten1 == null ) || ( Kitten2 == null && Definition.NumberOfKittens > 1 ) ||
				   ( Kitten3 == null && Definition.NumberOfKittens > 2 ) )
				{ // Something looks wrong :)
					return false;
				}
				return true;
			}
		}

		public uint SuccessChance {
			get {
				if(( null == Kitten1 ) && ( null == Kitten2 ) && ( null == Kitten3 ))
				{
					return 0;
				}

				int chance = 100;

				// The chance is decreased if the kitten level is bellow the min level required by 
				// the mission
				int decreeOnLevel = 5 - Definition.NumberOfKittens;

				// Integer division: with 3 pets a missing trait costs 16 and the bad trait 10.
				// NumberOfKittens of 0 throws here.
				int decreeOnTraits = 50 / Definition.NumberOfKittens;
				int decreeOnBadTrait = 30 / Definition.NumberOfKittens;
				int decreeSum = 0;

				if(( null != Kitten1 ) && (Kitten1.Level < Definition.RequiredLevel ))
				{
					decreeSum += Definition.RequiredLevel - (int)Kitten1.Level;
				}
				if(( null != Kitten2 ) && (Kitten2.Level < Definition.RequiredLevel ))
				{
					decreeSum += Definition.RequiredLevel - (int)Kitten2.Level;
				}
				if(( null != Kitten3 ) && (Kitten3.Level < Definition.RequiredLevel ))
				{
					decreeSum += Definition.RequiredLevel - (int)Kitten3.Level;
				}
				chance = chance - ( decreeOnLevel * decreeSum );

				// The chance is decreased If the Kittens doesn't have a required Trait
					int decreeTraitSum = 0;
					List<IKitten> Kittens = new List<IKitten>();
					if( null != Kitten1 )
					{
						Kittens.Add(Kitten1);
					}
					if( null != Kitten2 )
					{
						Kittens.Add(Kitten2);
					}
					if( null != Kitten3 )
					{
						Kittens.Add(Kitten3);
					}

					IKitten k = Kittens.Find(delegate(IKitten obj) {
						// Each required trait is matched against a pet's first trait; a matched
						// pet is removed so one pet cannot satisfy two traits.
						return Definition.PossitiveTrait1 > 0 && obj.Definition.Trait1Def == Definition.PossitiveTrait1Def;
					});
					if( k == null && Definition.PossitiveTrait1 > 0 )
					{
						decreeTraitSum++;
					}
					else
					{
						// We don't allow the same Kitten per mission - so remove it from the list
						Kittens.Remove (k);
					}

					if( Definition.PossitiveTrait2 > 0 )
					{
						IKitten kit2 = Kittens.Find(delegate(IKitten obj) {
							return obj.Definition.Trait1Def == Definition.PossitiveTrait2Def;
						});
						if( kit2 == null )
						{
							decreeTraitSum++;
						}
						else
						{
							// We don't allow the same Kitten per mission - so remove it from the list
							Kittens.Remove (kit2);
						}
					}
				
					if( Definition.PossitiveTrait3 > 0 )
					{
						IKitten kit3 = Kittens.Find(delegate(IKitten obj) {
							return obj.Definition.Trait1Def == Definition.PossitiveTrait3Def;
						});
						if( kit3 == null )
						{
							decreeTraitSum++;
						}
						else
						{
							// We don't allow the same Kitten per mission - so remove it from the list
							Kittens.Remove (kit3);
						}
					}

					chance -= (decreeOnTraits * decreeTraitSum);

				// The chance is decreased if the Kittens have the NegativeTrait
				if(((Kitten1 != null) && ( Kitten1.Definition.Trait2Def == Definition.NegativeTraitDef )) ||
				   (( Kitten2 != null ) &&( Kitten2.Definition.Trait2Def == Definition.NegativeTraitDef )) ||
				   (( Kitten3 != null ) && ( Kitten3.Definition.Trait2Def == Definition.NegativeTraitDef )))
				{
					chance -= decreeOnBadTrait;
				}

				// Clamped at 0 so the uint cast cannot wrap. There is no upper clamp because every
				// adjustment only subtracts.
				chance = Mathf.Max(0,chance);

				return (uint)chance;
			}

		}
		#endregion
	}
}
