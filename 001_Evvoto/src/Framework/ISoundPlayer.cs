/*
 * Plays or fades sounds identified by SoundIdentifier, and starts music by its name.
 */
namespace Evvoto.Framework
{
    public interface ISoundPlayer
    {
        void PlaySound(SoundIdentifier id);
        void FadeInSound(SoundIdentifier id, float fadeSpeed);
        void FadeOutSound(SoundIdentifier id, float fadeSpeed);
        void PlayMusicWithName(string name);
    }
}
