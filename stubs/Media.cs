// Stand-in for the engine's audio, animation, rendering, camera and light components and their
// assets, written from the calls the scripts in src/ make. It keeps state; it draws and plays
// nothing (a renderer is not rebuilt). Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public float time;
        public bool isPlaying => playing;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            time = 0;
            playing = clip != null;
        }
        public void Stop() { playing = false; time = 0; }
        /// <summary>
        /// Does nothing in this stub: the clip is neither tracked nor timed, while Unity plays it
        /// over the source.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }

        internal override void OnEnabledChanged(bool on)
        {
            if (!on) Stop();
        }

        // A playing source's time runs with the frames; it stops at the clip's end unless it loops,
        // and when its clip is taken away.
        internal void Advance(float dt)
        {
            if (clip == null) Stop();
            if (!playing) return;
            time += dt * Mathf.Abs(pitch);
            if (time < clip.length) return;
            if (loop && clip.length > 0) time %= clip.length;
            else Stop();
        }
    }

    public class RuntimeAnimatorController : Object { }

    public enum AnimatorControllerParameterType { Float = 1, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>
        /// Only an exact match with the name passed to Play counts here; Unity also accepts the
        /// state's full path with its layer.
        /// </summary>
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, AnimatorControllerParameter> declared = new Dictionary<string, AnimatorControllerParameter>();
        Dictionary<string, object> values = new Dictionary<string, object>();
        string state = "";
        public float speed = 1f;

        public AnimatorControllerParameter[] parameters => declared.Values.ToArray();

        /// <summary>
        /// An unknown name is declared on first set, with the type of that setter; Unity takes
        /// parameters from the controller and only warns when a name does not exist there.
        /// </summary>
        void Set(string name, object value, AnimatorControllerParameterType type)
        {
            if (!declared.ContainsKey(name)) declared[name] = new AnimatorControllerParameter { name = name, type = type };
            values[name] = value;
        }
        T Get<T>(string name) => values.TryGetValue(name, out object v) && v is T t ? t : default;

        public void SetBool(string name, bool value) => Set(name, value, AnimatorControllerParameterType.Bool);
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => Set(name, value, AnimatorControllerParameterType.Float);
        public float GetFloat(string name) => Get<float>(name);
        /// <summary>
        /// The trigger stays true until Rebind; in Unity a transition that uses a trigger consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) => Set(name, true, AnimatorControllerParameterType.Trigger);

        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// The layer and normalized time are ignored here.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };

        /// <summary>Back to the controller's defaults: every parameter cleared, no state played.</summary>
        public void Rebind()
        {
            values.Clear();
            state = "";
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name; Unity returns null when no shader of that name
        /// exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public enum TextureWrapMode { Repeat }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Both calls do nothing, so a texture's pixels never change here; Unity copies from the
        /// active render target and uploads the result.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        /// <summary>
        /// The pivot is ignored, so bounds stay centred on the origin; in Unity the sprite's bounds
        /// are offset by its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            props = new Dictionary<string, object>(source.props);
            name = source.name;
        }

        internal override Object CloneAsset() => new Material(this);

        T Get<T>(string name) => props.TryGetValue(name, out object v) && v is T t ? t : default;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetInt(string name, int value) => props[name] = (float)value;
        public int GetInt(string name) => (int)Get<float>(name);
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => Get<Color>(name);
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name);
        public void SetTextureOffset(string name, Vector2 value) => props[name + "_Offset"] = value;
        public Vector2 GetTextureOffset(string name) => Get<Vector2>(name + "_Offset");
        public void SetTextureScale(string name, Vector2 value) => props[name + "_Scale"] = value;
        public Vector2 GetTextureScale(string name) => props.TryGetValue(name + "_Scale", out object v) ? (Vector2)v : Vector2.one;
        /// <summary>
        /// Always true here; Unity returns false for a pass the shader does not have.
        /// </summary>
        public bool SetPass(int pass) => true;
    }

    public class Renderer : Component
    {
        bool ownMaterial;
        Material shared;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Material sharedMaterial { get => shared; set { shared = value; ownMaterial = false; } }
        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    shared = shared == null ? new Material((Shader)null) : new Material(shared) { name = shared.name + " (Instance)" };
                    ownMaterial = true;
                }
                return shared;
            }
            set { shared = value; ownMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }
    public class ParticleSystemRenderer : Renderer { }

    public enum SpriteDrawMode { Simple, Tiled }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size;
        public SpriteDrawMode drawMode;

        public Bounds bounds
        {
            get
            {
                Vector3 s = drawMode != SpriteDrawMode.Simple ? (Vector3)size : sprite == null ? Vector3.zero : sprite.bounds.size;
                return new Bounds(transform.position, Vector3.Scale(s, transform.lossyScale));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth = 1f;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class ParticleSystem : Component
    {
        internal float rate = 10f;
        public EmissionModule emission => new EmissionModule(this);

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        // Like the engine's modules: a view that writes through to its particle system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get => new MinMaxCurve(system.rate); set => system.rate = value.constant; }
            public float rateOverTimeMultiplier { get => system.rate; set => system.rate = value; }
        }
    }

    public class Projector : Behaviour { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class TerrainData : Object { }

    public class Terrain : Behaviour
    {
        public float detailObjectDistance = 80f;
        public float detailObjectDensity = 1f;
        public static Terrain activeTerrain => Object.FindObjectOfType<Terrain>();
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

        /// <summary>Draws nothing: the renderer is not rebuilt.</summary>
        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = orthographic ? orthographicSize : p.z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float unit = 2f * half / Screen.height;
            return transform.TransformPoint(new Vector3((p.x - Screen.width * 0.5f) * unit, (p.y - Screen.height * 0.5f) * unit, p.z));
        }
    }

    // Drawing calls: the renderer is not rebuilt, so they draw nothing.
    public static class GL
    {
        public const int LINES = 1;
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
        public static void Begin(int mode) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void End() { }
    }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing here: Unity copies source into dest through the material, and DrawTexture
        /// below draws nothing either.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
