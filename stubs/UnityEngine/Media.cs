// Stand-in for Unity's visual and audio components (SpriteRenderer, Sprite, Animator, AudioSource,
// AudioListener, ParticleSystem) and its UI (Text, Image, Button): a plain stand-in, not Unity.
// Nothing is drawn or heard: these components only hold their state.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder with a name and a size in world units (EngineHost.BlankSprite).
    /// </summary>
    public class Sprite : Object
    {
        internal Vector2 size;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool enabled { get; set; } = true;

        /// <summary>
        /// Centred on its transform, with its sprite's size.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position, size = sprite == null ? Vector3.zero : (Vector3)sprite.size };
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        /// <summary>
        /// The alpha that the last CrossFadeAlpha fades to.
        /// </summary>
        internal float fadeAlpha = 1;

        public string text { get; set; }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeAlpha = alpha;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public Image image { get; set; }
    }
}
