// Stand-in for UnityEngine's built-in components: renderers, text, camera, animator, audio,
// particles and canvas. Nothing is drawn: renderers keep their settings, the animator records the
// state it is told to play (there are no clips, so animation events come from the host), and audio
// sources report what they play and for how long.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each type here only stores what it is given and answers from those values: a Sprite or a
    /// Shader carries nothing but a name, and the camera maps between screen pixels and world units
    /// using only its position, its orthographic size and the screen's aspect ratio.
    /// </summary>
    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name yields a new Shader here, whereas Unity's Shader.Find returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public sealed class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>A placeholder sprite is one unit square, scaled with its transform.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        public Material material { get; set; }
        public bool useWorldSpace { get; set; }
        public Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;
        public float startWidth, endWidth;

        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
    }

    public sealed class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool loop { get; set; } = true;
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>An orthographic camera looking along +z, as the game's 2D scenes use it.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public int cullingMask { get; set; } = -1;
        public float aspect => Screen.width / (float)Screen.height;

        public static Camera main
        {
            get
            {
                foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
                    if (cam.enabled && cam.tag == "MainCamera") return cam;
                return null;
            }
        }

        /// <summary>
        /// Only the camera's position is used, so a rotated camera maps points as if it were
        /// unrotated, unlike Unity, which applies the camera's rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                p.y + (position.y / Screen.height * 2 - 1) * orthographicSize, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(((position.x - p.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((position.y - p.y) / orthographicSize + 1) / 2 * Screen.height, position.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), Vector3.forward);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float length { get; }
        internal AnimatorStateInfo(string state, float length) { this.state = state; this.length = length; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>Records the state it plays; a trigger moves it to the state of that name.</summary>
    public sealed class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
        public string state { get; private set; } = "";

        public void Play(string stateName)
        {
            state = stateName;
            Engine.Log("[anim] " + name + " " + stateName);
        }

        /// <summary>A normalizedTime of 0 starts the state from its beginning, even if it is playing.</summary>
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);

        public void SetTrigger(string name)
        {
            state = name;
            Engine.Log("[anim] " + this.name + " trigger " + name);
        }

        /// <summary>
        /// The length is always 0 here and the layer index is ignored, whereas Unity reports the
        /// length of the current state's clip on the requested layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, 0);
    }

    /// <summary>Plays by reporting the clip; it counts as playing for the clip's length.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        bool playing;
        float endTime;

        public bool isPlaying => playing && (loop || Time.unscaledTime < endTime);

        public void Play()
        {
            if (!clip) return;
            playing = true;
            endTime = Time.unscaledTime + clip.length;
            Engine.Log("[sound] " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip) Engine.Log("[sound] " + clip.name);
        }

        public void Stop() => playing = false;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }
}
