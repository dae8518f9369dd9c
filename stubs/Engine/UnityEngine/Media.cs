// Stand-in for the Unity engine's animation, rendering and audio parts. Nothing is drawn or heard here:
// an animator keeps its named parameters and fires the animation events that the scene gives its clips,
// a renderer or particle system keeps its state, an audio source knows what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<KeyValuePair<string, KeyValuePair<float, string>>> clipEvents = new List<KeyValuePair<string, KeyValuePair<float, string>>>();

        /// <summary>Set by the scene: when the parameter turns on, its clip calls the function after some seconds.</summary>
        public void AddEvent(string parameter, float time, string function)
        {
            clipEvents.Add(new KeyValuePair<string, KeyValuePair<float, string>>(parameter, new KeyValuePair<float, string>(time, function)));
        }

        public void SetBool(string name, bool value)
        {
            object old;
            bool turnsOn = value && !(parameters.TryGetValue(name, out old) && (bool)old);
            parameters[name] = value;
            if (turnsOn) PlayClip(name);
        }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            PlayClip(name);
        }

        void PlayClip(string parameter)
        {
            foreach (KeyValuePair<string, KeyValuePair<float, string>> clipEvent in clipEvents)
            {
                if (clipEvent.Key != parameter) continue;
                Host.Schedule(this, clipEvent.Value.Key, clipEvent.Value.Value);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1f;

        // Nothing is drawn here: there are no particles to emit
        public void Play() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text) { content = text; }

        public string text { get { return content; } }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject oneShot = new GameObject("One shot audio");
            oneShot.transform.position = position;
            AudioSource source = oneShot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(oneShot, 1f);
        }
    }
}
