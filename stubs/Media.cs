// Stand-in for Unity's sound, animation and rendering components as plain state: AudioSource and
// Animation keep time (a clip plays for its length), renderers keep materials and flags. Nothing is
// heard or drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float vol = 1f;
        bool playing;
        double startedAt;

        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }

        /// <summary>True for the clip's length after Play, or always while looping, until Stop.</summary>
        public bool isPlaying => playing && clip != null && (loop || Engine.unscaledClock < startedAt + clip.length);

        /// <summary>
        /// Pitch is ignored, so a clip counts as playing for exactly its length; in Unity a pitch
        /// of 2 plays it in half that time.
        /// </summary>
        public void Play()
        {
            playing = true;
            startedAt = Engine.unscaledClock;
        }

        public void Stop() => playing = false;
    }

    public class AudioListener : Behaviour { }

    public class AnimationClip : Object
    {
        /// <summary>Settable here; in Unity the clip's curves give it.</summary>
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip current;
        double startedAt;

        public AnimationClip clip { get; set; }

        public bool isPlaying => current != null && Engine.clock < startedAt + current.length;

        public void AddClip(AnimationClip newClip, string newName) => clips[newName] = newClip;
        public AnimationClip GetClip(string clipName) => clips.TryGetValue(clipName, out var c) ? c : null;
        public bool Play() => Start(clip);
        public bool Play(string animation) => Start(GetClip(animation));
        public void Stop() => current = null;

        bool Start(AnimationClip c)
        {
            if (c == null) return false;
            current = c;
            startedAt = Engine.clock;
            return true;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public sealed class Sprite : Object { }
    public sealed class Mesh : Object { }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material() };
        Material[] instances;

        public bool enabled = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;

        /// <summary>One instance per renderer, made on first read and returned after.</summary>
        public Material material
        {
            get => materials[0];
            set => materials = new[] { value };
        }

        public Material[] materials
        {
            get => instances ??= shared.Select(m => new Material(m)).ToArray();
            set
            {
                shared = value;
                instances = value;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1f;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
