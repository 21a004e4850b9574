/*
 * Runs the whole game start-up and checks where it lands. A fresh folder reaches Home with the
 * first tutorial and writes a save. A later start either loads that save or, when its signature
 * fails, restores the backup.
 */
using System.IO;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Evvoto.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewGameReachesHomeWithItsFirstTutorialAndTheNextStartLoadsTheSave()
        {
            string folder = Game.NewDataFolder();
            Game.Start(10f);

            Assert.Equal("Home", SceneManager.GetActiveScene().name);
            Assert.Single(Object.FindObjectsOfType<Tutorial_1_1_View>());
            Assert.True(File.Exists(System.IO.Path.Combine(folder, "GameData.txt")));

            Game.Root<IBank>().AddValue(123, "coins");
            Game.Root<IGameLoader>().SaveGame(Game.Root<IKTGameProgress>());
            Game.Start(10f);

            // The saved progress has tutorial 1_1 done, so Home sends the player on to the map.
            Assert.Equal("Region", SceneManager.GetActiveScene().name);
            // A new game holds 2000 coins, so the 123 added before saving must come back as 2123.
            Assert.Equal(2123, Game.Root<IBank>().ValueAt("coins"));
        }

        [Fact]
        public void SaveThatFailsItsSignatureIsRefusedAndTheBackupIsRestored()
        {
            string folder = Game.NewDataFolder();
            Game.Start(10f);
            IGameLoader loader = Game.Root<IGameLoader>();
            Game.Root<IBank>().AddValue(7, "coins");
            loader.SaveGame(Game.Root<IKTGameProgress>());
            Assert.True(loader.HasBackup);

            string data = System.IO.Path.Combine(folder, "GameData.txt");
            string saved = File.ReadAllText(data);
            string text = saved.Base64Decode();
            // Editing the decoded text and encoding it again leaves a readable file whose
            // signature no longer matches, so a direct load must throw.
            File.WriteAllText(data, text.Replace("2007", "9007").Base64Encode());
            Assert.ThrowsAny<System.Exception>(() => loader.LoadGame());

            // The short start stops while the refusal popup is open; confirming it and running the
            // loop on lets start-up finish.
            Game.Start(0.5f);
            MessagePopupView popup = Object.FindObjectsOfType<MessagePopupView>()[0];
            popup.Ok();
            PlayerLoop.Run(10f);

            Assert.Equal("Home", SceneManager.GetActiveScene().name);
            // 2000 rather than 2007 shows the restored backup lacks the coins added before the
            // last save.
            Assert.Equal(2000, Game.Root<IBank>().ValueAt("coins"));
            // Loading again without an exception shows the restored save passes its check.
            Game.Root<IGameLoader>().LoadGame();
        }
    }
}
