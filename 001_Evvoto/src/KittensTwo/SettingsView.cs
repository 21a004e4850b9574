/*
 * Settings screen. It shows music and sound-effect volume sliders and three notification toggles,
 * and offers a restore-purchases action. Initialize copies the stored values from IUserSettings
 * into the controls. Each toggle flips its stored flag and then redraws its button. Each slider
 * change is written back to the settings and announced through VolumeChanged. Closing the screen
 * dispatches SettingsClosed before the base close runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class SettingsView : Evvoto.Framework.ScreenView
    {
        [SerializeField]
        private BFButton EnergyButton;
        [SerializeField]
        private Text EnergyLabel;
        [SerializeField]
        private BFButton SkillPointsButton;
        [SerializeField]
        private Text SkillPointsLabel;
        [SerializeField]
        private BFButton NewQuestButton;
        [SerializeField]
        private Text NewQuestLabel;
        [SerializeField]
        private Slider MusicSlider;
        [SerializeField]
        private Slider SFXSlider;

        //Injected
        [Inject]
        public IUserSettings UserSettings { get; set; }
        [Inject]
        public SettingsViewSignals.VolumeChanged VolumeChangedSignal { get; set; }
        [Inject]
        public SettingsViewSignals.SettingsClosed SettingsClosed { get; set; }        
        [Inject]
        public SettingsViewSignals.RestoreTransactionsTapped RestoreSignal { get; set; }
        

        protected override void Start()
        {
            // When game time is stopped, the base background image and content transform are
            // cleared before base Start runs, so its setup goes ahead without them.
            if(Time.timeScale <= 0.0001f)
            {
                BackgroundImage = null;
                ContentTransform = null;
            }

            base.Start();            
        }

        public override void Close()
        {
            // Listeners hear of the close before the base class closes the screen.
            SettingsClosed.Dispatch();
            base.Close();
        }

        public void Initialize()
        {
            // Sets the sliders from the stored volumes before the notification buttons are drawn.
            MusicSlider.value = UserSettings.MusicVolume;
            SFXSlider.value = UserSettings.SFXVolume;

            ConfigUIFor(EnergyButton, EnergyLabel, UserSettings.EnergyNotif);
            ConfigUIFor(SkillPointsButton, SkillPointsLabel, UserSettings.SkillPointsNotif);
            // The third toggle is labelled as new quests but is bound to the new-mission
            // notification setting.
            ConfigUIFor(NewQuestButton, NewQuestLabel, UserSettings.NewMissionNotif);
        }

        public void EnergyToggle()
        {
            // Flips the stored value first and then redraws from it, so the button always matches
            // the setting.
            UserSettings.EnergyNotif = !UserSettings.EnergyNotif;
            ConfigUIFor(EnergyButton, EnergyLabel, UserSettings.EnergyNotif);
        }

        public void SkillPointsToggle()
        {
            UserSettings.SkillPointsNotif = !UserSettings.SkillPointsNotif;
            ConfigUIFor(SkillPointsButton, SkillPointsLabel, UserSettings.SkillPointsNotif);
        }

        public void NewQuestToggle()
        {
            UserSettings.NewMissionNotif = !UserSettings.NewMissionNotif;
            ConfigUIFor(NewQuestButton, NewQuestLabel, UserSettings.NewMissionNotif);
        }

        public void OnMusicValueChanged()
        {
            // Stores the new volume before the signal fires, so listeners read the updated value.
            UserSettings.MusicVolume = MusicSlider.value;
            VolumeChangedSignal.Dispatch();
        }

        public void OnSfxValueChanged()
        {
            UserSettings.SFXVolume = SFXSlider.value;
            VolumeChangedSignal.Dispatch();
        }

        private void ConfigUIFor(BFButton btn, Text text, bool isOn)
        {
            // On shows a green button labelled "On"; off shows a grey one labelled "Off".
            btn.ReloadWithName(isOn ? "bk_button_green" : "bk_button_grey");
            text.text = isOn ? "On" : "Off";
        }

        public void RestorePurchases()
        {
            // Only dispatches the signal; handling the restore request is left to its listeners.
            RestoreSignal.Dispatch();
        }

    }

}
