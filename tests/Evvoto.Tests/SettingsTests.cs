/*
 * Changes settings on the settings screen opened from the menu, then checks the music volume, the
 * energy label, and that a restart reads back what closing saved.
 */
using System.Linq;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Evvoto.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsFromTheMenuSetTheMusicVolumeAndANotificationAndAreSavedOnClose()
        {
            Game.NewDataFolder();
            Game.Start(10f);

            Object.FindObjectsOfType<MenuView>().Last().OpenSettings();
            PlayerLoop.Run(1f);
            SettingsView settings = Object.FindObjectsOfType<SettingsView>().Single();
            settings.transform.Find("MusicSlider").GetComponent<Slider>().value = 0.25f;
            // The handler is called after the slider value is set; the volume then shows on the
            // first SoundAudioSource under the SoundPlayer.
            settings.OnMusicValueChanged();
            settings.EnergyToggle();
            Assert.Equal("Off", settings.transform.Find("EnergyLabel").GetComponent<Text>().text);
            SoundAudioSource music = Object.FindObjectsOfType<SoundPlayer>().Single().GetComponentsInChildren<SoundAudioSource>()[0];
            Assert.Equal(0.25f, music.AudioSource.volume);
            settings.Close();
            // The run after Close lets the screen close and its settings be written before the
            // restart below reads them.
            PlayerLoop.Run(1f);

            Assert.Empty(Object.FindObjectsOfType<SettingsView>());
            Game.Start(10f);
            Assert.Equal(0.25f, Game.Root<IUserSettings>().MusicVolume);
            Assert.False(Game.Root<IUserSettings>().EnergyNotif);
            // Only the energy reminder was toggled, so the skill point reminder stays on.
            Assert.True(Game.Root<IUserSettings>().SkillPointsNotif);
        }
    }
}
