// Stand-in for the Unity engine's built-in components and assets (physics, audio, animation,
// rendering, quality), only what the game's scripts call. Nothing is simulated or drawn: each keeps
// the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Plays nothing; isPlaying stays true until Stop, while Unity clears it when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string playing;
        /// <summary>
        /// Unity gives null for a name with no clip; here any name gets a new stored state with
        /// speed 1.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
        public bool Play() { return Play("default"); }
        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(); }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount, antiAliasing;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
    }
}
