// Stand-in for the Unity engine: renderers, camera, animator, particles and sound. Nothing is
// drawn or played; each keeps its state so it can be read. Not the engine; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        [NonSerialized] Material instance;

        public Material material
        {
            get { return instance ?? (instance = new Material()); }
            set { instance = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return offsets.TryGetValue(name, out value) ? value : new Vector2(0, 0);
        }
    }

    public sealed class Sprite : Object
    {
        // Not in Unity: a blank placeholder sprite with just a name.
        public Sprite(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly HashSet<int> triggers = new HashSet<int>();

        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void SetTrigger(int id) { triggers.Add(id); }

        // A trigger reads as set once it has been set, since no state machine consumes it.
        public bool GetBool(int id) { return triggers.Contains(id); }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float duration = 1f;
        [SerializeField] bool playOnAwake = true;
        [NonSerialized] float playedAt = float.NegativeInfinity;

        internal override void OnActiveChanged(bool active)
        {
            if (active && playOnAwake) Play();
        }

        public bool isPlaying { get { return IsAlive(); } }

        public void Play() { playedAt = Time.time; }

        public void Stop() { playedAt = float.NegativeInfinity; }

        // Alive for its duration after Play, until stopped.
        public bool IsAlive() { return Time.time <= playedAt + duration; }
    }

    public sealed class AudioClip : Object
    {
        float seconds;

        public float length { get { return seconds; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, seconds = lengthSamples * 1f / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        [NonSerialized] float startedAt = float.NegativeInfinity;

        // Plays from the moment its object is activated, for its clip's length.
        public bool isPlaying { get { return clip != null && gameObject.activeInHierarchy && Time.time < startedAt + clip.length; } }

        internal override void OnActiveChanged(bool active) { startedAt = active ? Time.time : float.NegativeInfinity; }
    }
}
