/*
 * Points the injected game loader at a save file and a backup file under Unity's persistent data
 * folder. The paths are built on first read unless they were set beforehand.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class ConfigureDiskGameLoaderCommand : Command
    {
        private const string CONST_DATA_SAVE_FILE = "GameData.txt";
        private const string CONST_BACKUP_DATA_SAVE_FILE = "GameDataBackup.txt";

        [Inject]
        public Evvoto.Framework.IGameLoader DiskGameLoader{ get ; set ; }
        
        public override void Execute()
        {
            // This requires the bound IGameLoader to be a DiskGameLoader, because the as-cast
            // gives null for any other type.
            DiskGameLoader diskLoader = DiskGameLoader as DiskGameLoader;
            diskLoader.DataPath = DataPath;
            diskLoader.BackupDataPath = BackupDataPath;
        }


        private string _DataPath { get; set; }

        /// <summary>
        /// On first read, the path is built and cached. A value assigned earlier is returned as is.
        /// </summary>
        public string DataPath
        {
            get
            {
                if (_DataPath == null)
                {
                    _DataPath = AppendPath(CONST_DATA_SAVE_FILE);
                }
                return _DataPath;
            }
            set
            {
                _DataPath = value;
            }
        }


        private string _BackupDataPath { get; set; }

        /// <summary>
        /// Uses the same lazy build-and-cache rule as DataPath, but with the backup file name.
        /// </summary>
        public string BackupDataPath
        {

            get
            {
                if (_BackupDataPath == null)
                {
                    _BackupDataPath = AppendPath(CONST_BACKUP_DATA_SAVE_FILE);
                }
                return _BackupDataPath;
            }
            set
            {
                _BackupDataPath = value;
            }

        }

        /// <summary>
        /// Joins the parts with a forward slash, for example persistentDataPath +
        /// "/GameDataBackup.txt".
        /// </summary>
        private string AppendPath(string path)
        {
            return UnityEngine.Application.persistentDataPath + "/" + path;
        }
    }


}
