/*
 * Saves and loads game progress as a file. Saving serializes the progress to JSON, signs it with
 * the string signer and Base64-encodes it. Loading runs those steps in reverse into a fresh
 * progress instance from the instance provider. Before each save the existing file is copied to
 * the backup path, so the backup holds the save made before the current one. DataPath and
 * BackupDataPath must be set before use.
 */
using System.IO;
using MiniJSON;
using UnityEngine;

namespace Evvoto.Framework
{
	/// <summary>
	/// A game loader that pushes and pulls saved games to and from disk!
	/// </summary>
	public class DiskGameLoader : IGameLoader
	{
		public DiskGameLoader(IJsonSerializer jsonSerializer, IStringSigner validator, IGameClock clock, IGUIDInstanceProvider provider)
		{
			Serializer = jsonSerializer;
			Signer = validator;
			Clock = clock;
			InstanceProvider = provider;
		}
		
		protected IJsonSerializer Serializer { get; set; }
		private IStringSigner Signer { get; set; }
		protected IGameClock Clock { get; set; }
		private IGUIDInstanceProvider InstanceProvider { get; set; }

		public string DataPath { get; set; }
		public string BackupDataPath { get; set; }
		public bool HasSavedGame { get{ return File.Exists (DataPath);}}
		public bool HasBackup { get {return File.Exists (BackupDataPath);}}

		public IGameProgress LoadBackup()
		{
			BFDebug.Assert(HasBackup);
			return LoadGameAt (BackupDataPath);
		}

		/// <summary>
		/// A file whose content no longer matches its signature makes extraction throw. Otherwise
		/// the new progress object is filled in place by the serializer and returned.
		/// </summary>
		private IGameProgress LoadGameAt(string path)
		{
			BFDebug.AssertNotNull (path);

			string savedContents = File.ReadAllText(path);
			string decoded = savedContents.Base64Decode();
			string originalJson = Signer.ExtractOriginalFromSignedString (decoded);
			IGameProgress progress = InstanceProvider.GetInstance<IGameProgress>();
			Serializer.Deserialize (progress, originalJson);
			return progress;
		}

		public IGameProgress LoadGame()
		{
			BFDebug.Assert(HasSavedGame);

			return LoadGameAt (DataPath);
		}

		public void SaveGame (IGameProgress progress) 
		{ 
			BFDebug.AssertNotNull(progress);
			BFDebug.AssertNotNull(DataPath);

			// The cast requires a KittensTwo progress, and the save is asserted to have at least
			// one unlocked kitten and a current location.
			Evvoto.KittensTwo.IKTGameProgress ktProgress = (Evvoto.KittensTwo.IKTGameProgress)progress;
			BFDebug.Assert (ktProgress.Hero.UnlockedKittens.Count > 0);
			BFDebug.AssertNotNull(ktProgress.World.CurrentLocation);

			string serialized = Serializer.Serialize (progress);
			string signed = Signer.SignString(serialized);
			string encoded = signed.Base64Encode();

			// Copying with overwrite before writing keeps the previous save as the backup; on the
			// very first save there is nothing to copy.
			if (HasSavedGame)
			{
				File.Copy (DataPath, BackupDataPath, true);
			}
			File.WriteAllText(DataPath, encoded);
			Debug.Log ("Saved game: " + serialized);
		}
	}
}
