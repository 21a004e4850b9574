/*
 * Wraps a string in a JSON object holding the string, a timestamp and a SHA1 hash of string plus
 * timestamp, and unwraps it by recomputing that hash. The timestamp comes from the game clock, so
 * the same data signed at different times gives different output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evvoto.Framework
{
	/// <summary>
	/// A default way to validate a serialized game progress
	/// It Creates a dictionary with 3 entries:
	/// A SHA1 hash of the serializedProgress + the time now.
	/// The timestamp used at the hash time.
	/// The serializedProgress.
	/// This is serialized again.
	/// </summary>
	public class JsonTimestampSHA1Signer : IStringSigner
	{
		private const string kSignatureKey = "appirate string code";
		private const string kTimestampKey = "unistack purhcase timestamp";
		private const string kDataKey = "chartboost timestamp codes";

		public JsonTimestampSHA1Signer (IGameClock clock)
		{
			Clock = clock;
		}
		private IGameClock Clock { get; set; }

		/// <summary>
		/// Recomputes the hash from the stored data and the stored timestamp text, so the
		/// timestamp's format never has to be parsed; a mismatch throws instead of returning data.
		/// </summary>
		public string ExtractOriginalFromSignedString (string signedJsonRepresentation)
		{
			var deserialized = MiniJSON.Json.Deserialize (signedJsonRepresentation);
			var signedProgress = deserialized as Dictionary<string, object>;
			var signature = (string) signedProgress [kSignatureKey];
			var timestampString = (string)signedProgress [kTimestampKey];
			var data = (string) signedProgress [kDataKey];
			var computedSignature = (data + timestampString).CalculateSHA1 ();
			Debug.LogWarning(
				"***Game Progress*** READ player data signature: " + signature + " timestamp " + 
				timestampString + " computed signature " + computedSignature);
			if (computedSignature.Equals (signature))
			{
				return data;
			}
			throw new Exception("The signature did not match. Could not extract the original string");
		}

		public string SignString (string serializedProgress)
		{
			// ToString uses the current culture's format, but only the resulting text is hashed
			// and stored, e.g. data "abc" with timestamp text T is hashed as "abcT".
			var timestampString = Clock.Now.ToString();
			var signature = (serializedProgress +timestampString).CalculateSHA1();
			
			var signedProgress = new Dictionary<string, string>();
			signedProgress[kTimestampKey] = timestampString;
			signedProgress[kSignatureKey] = signature;
			signedProgress[kDataKey] = serializedProgress;
			var serialized = MiniJSON.Json.Serialize (signedProgress);
			return serialized;
		}
	}
}
