using System.Collections.Generic;
using Evvoto.KittensTwo;

namespace Evvoto.Framework
{
    /// <summary>
    /// Plays each sound on its own SoundAudioSource, made on first use from the SoundDefinition
    /// Resources/SFX/ with the identifier's name (looping when the name ends in _LOOP), and music on
    /// one more source, looping, from Resources/SFX/ with the music's name. Sounds play at the
    /// user's SFX volume and music at the music volume.
    /// </summary>
    public class SoundPlayer : strange.extensions.mediation.impl.View, ISoundPlayer
    {
        [Inject]
        public IUserSettings Settings { get; set; }

        Dictionary<SoundIdentifier, SoundAudioSource> Sounds = new Dictionary<SoundIdentifier, SoundAudioSource>();
        SoundAudioSource Music { get; set; }

        public void Initialize()
        {
            Music = CreateSource();
            OnVolumeChanged();
        }

        /// <summary>
        /// Applies the user's volumes to every source, and at once to the music that plays.
        /// </summary>
        public void OnVolumeChanged()
        {
            foreach (var source in Sounds.Values)
            {
                source.AppVolume = Settings.SFXVolume;
            }
            Music.AppVolume = Settings.MusicVolume;
            if (Music.SoundDef != null)
            {
                Music.AudioSource.volume = Music.SoundDef.Volume * Music.AppVolume;
            }
        }

        public void PlaySound(SoundIdentifier id)
        {
            var source = SourceFor(id);
            source.PlaySound(source.SoundDef);
        }

        public void FadeInSound(SoundIdentifier id, float fadeSpeed)
        {
            var source = SourceFor(id);
            source.FadeInSound(source.SoundDef, fadeSpeed);
        }

        public void FadeOutSound(SoundIdentifier id, float fadeSpeed)
        {
            SourceFor(id).FadeOutSound(fadeSpeed);
        }

        public void PlayMusicWithName(string name)
        {
            var def = new SoundDefinition(name, 1f, 1f, true);
            def.LoadAudioClip();
            Music.PlaySound(def);
        }

        SoundAudioSource SourceFor(SoundIdentifier id)
        {
            SoundAudioSource source;
            if (!Sounds.TryGetValue(id, out source))
            {
                string name = id.ToString();
                source = CreateSource();
                source.SoundDef = new SoundDefinition(name, 1f, 1f, name.EndsWith("_LOOP"));
                source.SoundDef.LoadAudioClip();
                source.AppVolume = Settings.SFXVolume;
                Sounds[id] = source;
            }
            return source;
        }

        SoundAudioSource CreateSource()
        {
            var source = gameObject.AddComponent<SoundAudioSource>();
            source.Initiate(this);
            return source;
        }
    }
}
