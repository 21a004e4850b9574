/*
 * Writes a save marked with version 0.9 and deletes the 1.0 metadata file, then checks that the
 * next start loads the save as 1.0 and writes that metadata file again.
 */
using System.IO;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using Xunit;

namespace Evvoto.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SaveOfAnotherVersionIsUpdatedAndSavedAgainWithItsMetadataAtTheStart()
        {
            string folder = Game.NewDataFolder();
            Game.Start(10f);
            IKTGameProgress progress = Game.Root<IKTGameProgress>();
            progress.GameVersion = "0.9";
            Game.Root<IGameLoader>().SaveGame(progress);
            string metadata = System.IO.Path.Combine(folder, "GP_Metadata_1.0");
            File.Delete(metadata);

            Game.Start(10f);

            Assert.Equal("1.0", Game.Root<IGameLoader>().LoadGame().GameVersion);
            Assert.True(File.Exists(metadata));
        }
    }
}
