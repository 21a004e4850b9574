/*
 * Stores game progress metadata as JSON files in Unity's persistent data folder, one file per game
 * version. It reads them back by deserializing into new instances from the instance provider.
 */
using Evvoto.Framework;
using strange.framework.api;
using System.IO;
using UnityEngine;


namespace Evvoto.KittensTwo
{
    public class MetadataHistory : IMetadataHistory
    {

        private const string CONST_DATA_SAVE_FILE = "GP_Metadata_";

        [Inject]
        public IInstanceProvider InstanceProvider { get; set; }

        [Inject]
        public IJsonSerializer Serializer { get; set; }

        private string DataPathForVersion(string version)
        {
            string diskPath = string.Empty;
            // A version string v becomes persistentDataPath + "/GP_Metadata_" + v, used as is with
            // no extension.
            diskPath = UnityEngine.Application.persistentDataPath + "/" + CONST_DATA_SAVE_FILE + version;
            return diskPath;

        }

        #region IMetadataHistory

        public IGameProgressMetadata MetadataWithVersion(string version)
        {
            // File.ReadAllText throws when no file exists for that version, and nothing here
            // catches it.
            string json = File.ReadAllText(DataPathForVersion(version));
            IGameProgressMetadata metadata = InstanceProvider.GetInstance<IGameProgressMetadata>();
            // The serializer fills the provided instance in place rather than returning a new one.
            Serializer.Deserialize(metadata, json);
            return metadata;
        }

        public void SaveMetadata(IGameProgressMetadata metadata)
        {
            string json = Serializer.Serialize(metadata);
            BFDebug.AssertNotNull(json);
            Debug.Log("Saving metadata: "+json );
            // The file is keyed by GameVersion, so saving twice under one version overwrites the
            // earlier file.
            File.WriteAllText(DataPathForVersion(metadata.GameVersion), json);
        }

        #endregion
    }
}
