// Stands in for the Unity engine's animation, particle and audio types: no output; calls are
// accepted and values that are set are kept.
namespace UnityEngine
{
    public sealed class Avatar : Object
    {
    }

    // The clips are art and are not shipped; Resources/AnimationEvents.json lists, for each state,
    // the animation events that its clip sends. Entering a state sends them, one every
    // EventInterval seconds of scaled time, to every behaviour on this object that has a method
    // of that name, as Unity does.
    public class Animator : Behaviour
    {
        const float EventInterval = 0.25f;
        static System.Collections.Generic.Dictionary<string, string[]> events;

        public Avatar avatar { get; set; }

        public void Play(string stateName)
        {
            Enter(stateName);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Enter(stateName);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            Enter(stateName);
        }

        void Enter(string stateName)
        {
            if (events == null)
            {
                TextAsset file = Resources.Load<TextAsset>("AnimationEvents");
                events = file == null ? new System.Collections.Generic.Dictionary<string, string[]>()
                    : System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string[]>>(file.text);
            }
            string[] names;
            if (!isActiveAndEnabled || !events.TryGetValue(stateName, out names))
            {
                return;
            }
            for (int i = 0; i < names.Length; i++)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && PlayerLoop.FindMethod(mb.GetType(), names[i], 0) != null)
                    {
                        mb.Invoke(names[i], EventInterval * (i + 1));
                    }
                }
            }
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
