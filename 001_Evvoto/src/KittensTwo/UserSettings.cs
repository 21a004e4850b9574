/*
 * Persisted audio volumes and notification switches, defaulting to 0.75 volume and all
 * notifications on; two settings are equal when all five values match.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class UserSettings : IUserSettings
	{
		#region Stored Properties
		[SerializedBasicType]
		public float MusicVolume{ get; set;}
		
		[SerializedBasicType]
		public float SFXVolume{ get; set;}
		
		[SerializedBasicType]
		public bool SkillPointsNotif{ get; set;}
		
		[SerializedBasicType]
		public bool NewMissionNotif{ get; set;}
		
		[SerializedBasicType]
		public bool EnergyNotif{ get; set;}

		#endregion
		
		#region Public API
		
		public UserSettings() : base()
		{
			MusicVolume = 0.75f;
			SFXVolume = 0.75f;
			SkillPointsNotif = true;
			NewMissionNotif = true;
			EnergyNotif = true;
		}

		public override bool Equals (object obj)
		{
			if ( obj == null ) {
				return false;
			} else if (object.ReferenceEquals (this, obj)) {
				return true;
			} else if( obj.GetType() != typeof(UserSettings) ) {
				return false;
			} else {
				UserSettings so = (UserSettings)obj;
				// Floats compare exactly, so 0.75 and a value differing only in its last bit are
				// unequal.
				return MusicVolume == so.MusicVolume 
					&& SFXVolume == so.SFXVolume 
					&& SkillPointsNotif == so.SkillPointsNotif 
					&& NewMissionNotif == so.NewMissionNotif 
					&& EnergyNotif == so.EnergyNotif;
			}
		}

		public override int GetHashCode ()
		{
			// XOR of the five field hashes: equal settings hash equally, as Equals requires,
			// though swapping the values of two flags leaves the hash unchanged.
			return MusicVolume.GetHashCode () ^ SFXVolume.GetHashCode () ^ SkillPointsNotif.GetHashCode () ^ NewMissionNotif.GetHashCode () ^ EnergyNotif.GetHashCode ();
		}

		#endregion
	}
}
