// Stand-in for UnityEngine's components and assets: Renderer, Material, Camera, Rigidbody, Rigidbody2D, colliders,
// AudioSource, AudioClip, Animation, MeshFilter, Mesh, Texture2D, Sprite, TextAsset, GUI, GUIStyle, Canvas,
// CanvasGroup. They hold their data and draw, play or simulate nothing.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, a material here has no shader, so GetColor on a property never set gives white
    /// and HasProperty is true only for colors set on it or copied into it; Unity answers
    /// HasProperty from the shader's properties.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName); }
        internal override Object CloneAsset() { return new Material(this); }
    }

    public class Renderer : Component
    {
        Material shared;
        bool owns;

        public bool enabled { get; set; } = true;
        // Seen when its position falls inside the main camera's screen (or there is no camera).
        public bool isVisible
        {
            get
            {
                var cam = Camera.main;
                if (cam == null) return true;
                var s = cam.WorldToScreenPoint(transform.position);
                return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
            }
        }
        public Material sharedMaterial { get { return shared; } set { shared = value; owns = false; } }
        // As in Unity, reading .material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!owns) { shared = shared == null ? new Material() : new Material(shared); owns = true; }
                return shared;
            }
            set { shared = value; owns = true; }
        }
        internal override void AfterClone() { owns = false; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// A new camera is orthographic here, while a camera added in Unity starts in perspective.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            // Any enabled camera is taken, else the first disabled one found; Unity takes only an
            // enabled camera tagged MainCamera and otherwise gives null.
            get
            {
                Camera any = null;
                foreach (var o in Engine.FindObjects(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled) return c;
                    if (any == null) any = c;
                }
                return any;
            }
        }

        // Orthographic mapping seen along the camera's own axes (no perspective).
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (l.y / orthographicSize + 1f) * 0.5f * Screen.height, l.z);
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Only Impulse and VelocityChange change the velocity here; Force and Acceleration add
            // nothing, whereas Unity applies them over the physics step.
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        /// <summary>
        /// ForceMode2D.Force adds nothing here, for forces and torques alike, whereas Unity applies
        /// it over the physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { if (mode == ForceMode2D.Impulse) velocity += force / mass; }
        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
        public void AddTorque(float torque, ForceMode2D mode) { if (mode == ForceMode2D.Impulse) angularVelocity += torque / mass; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0 here; Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once started, isPlaying stays true until Stop or Pause, as no clip ever ends here;
        /// PlayOneShot plays nothing.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }
        /// <summary>
        /// Nothing is ever reported as playing, and Play always returns true here, even with no
        /// clip, where Unity returns false.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string animation) { lastPlayed = animation; return true; }
        public void CrossFade(string animation) { lastPlayed = animation; }
        public void CrossFade(string animation, float fadeLength) { lastPlayed = animation; }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        internal override Object CloneAsset()
        {
            return new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), uv = (Vector2[])uv.Clone(), triangles = (int[])triangles.Clone() };
        }
        // The unit cube the slabs use: 4 vertices on each of its 6 faces.
        internal static Mesh Cube()
        {
            var v = new Vector3[24];
            int i = 0;
            for (int axis = 0; axis < 3; axis++)
                for (int side = -1; side <= 1; side += 2)
                    for (int k = 0; k < 4; k++)
                    {
                        var p = new Vector3();
                        p[axis] = side * 0.5f;
                        p[(axis + 1) % 3] = (k & 1) == 0 ? -0.5f : 0.5f;
                        p[(axis + 2) % 3] = (k & 2) == 0 ? -0.5f : 0.5f;
                        v[i++] = p;
                    }
            // Unlike Unity's cube, this mesh has no triangles and all its UVs are zero.
            return new Mesh { name = "Cube", vertices = v, uv = new Vector2[24] };
        }
    }

    // As in Unity, reading .mesh gives this filter its own copy of the shared mesh (a cube unless one was set).
    public class MeshFilter : Component
    {
        Mesh shared;
        bool owns;
        public Mesh mesh
        {
            get
            {
                if (!owns) { shared = shared == null ? Mesh.Cube() : (Mesh)shared.CloneAsset(); owns = true; }
                return shared;
            }
            set { shared = value; owns = true; }
        }
        /// <summary>
        /// A filter with no mesh gives a cube here; in Unity sharedMesh is then null.
        /// </summary>
        public Mesh sharedMesh { get { if (shared == null) shared = Mesh.Cube(); return shared; } set { shared = value; owns = false; } }
        internal override void AfterClone() { owns = false; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// ReadPixels copies nothing and EncodeToPNG returns an empty array here, where Unity
        /// returns the texture as PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object { }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1f;
        // No layout engine: sizes are whatever the scripts and the scene set.
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
