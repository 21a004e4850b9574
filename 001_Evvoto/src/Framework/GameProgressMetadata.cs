/*
 * Holds a game version string and a free-form metadata dictionary, both marked for basic-type
 * serialization; HasProperty returns false when Metadata is null.
 */
using System.Collections.Generic;

namespace Evvoto.Framework
{
	public class GameProgressMetadata : IGameProgressMetadata
	{
		public GameProgressMetadata ()
		{
		}

		[SerializedBasicType]
		public string GameVersion {get;set;}
		[SerializedBasicType]
		public Dictionary<string, object> Metadata {get;set;}
		
		public bool HasProperty (string propName)
		{
			return Metadata != null && Metadata.ContainsKey(propName);
		}

	}
}
