// Stands in for the Unity engine's animation, particle and audio types: no output; calls are
// accepted and values that are set are kept.
namespace UnityEngine
{
    public sealed class Avatar : Object
    {
    }

    public class Animator : Behaviour
    {
        public Avatar avatar { get; set; }

        public void Play(string stateName)
        {
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
        }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float emissionRate { get; set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float pitch { get; set; } = 1f;

        public float volume { get; set; } = 1f;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class WWW
    {
    }
}
