// Part of the stand-in for the Unity engine (not rebuilt): Debug, Application, SystemInfo, Screen, and render/physics types that only hold values.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string kind, object message)
        {
            lock (gate) Console.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    public static class Application
    {
        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }
        static string Cwd(string relative) { return Path.Combine(Directory.GetCurrentDirectory(), relative); }

        // The paths lie under the working directory, and the folder is made on first use. dataPath is the folder
        // holding the resources folder (Unity's Assets).
        public static string dataPath { get { return Folder(Path.GetDirectoryName(Path.GetFullPath(Resources.root))); } }
        public static string persistentDataPath { get { return Folder(Cwd("UnityData/persistent")); } }
        public static string streamingAssetsPath { get { return Folder(dataPath + "/StreamingAssets"); } }

        public static void Quit() { PlayerLoop.Quit(); }
    }

    public static class SystemInfo
    {
        // A stable id for this machine: a hash of the machine and user name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The width is a fixed 1280 that code may set, whereas Unity's Screen.width is read-only
        /// and reports the actual window width.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// The label is not drawn in this stub, whereas Unity draws the text in the given rectangle
        /// during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public sealed class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera", as in Unity.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader { get; set; } = new Shader();
        public int renderQueue { get; set; } = -1;
        /// <summary>
        /// The value is dropped and the material keeps nothing, whereas Unity stores the vector
        /// under that name so that GetVector returns it.
        /// </summary>
        public void SetVector(string name, Vector4 value) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // No image decoding: a PNG gives the texture its own size (read from the IHDR header), as in Unity; other
        // data is refused and the size stays as it is.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Size = Vector3.one;
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine
{
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }

    // Holds its settings; nothing is simulated or drawn.
    public sealed class ParticleSystem : Component
    {
        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float duration { get; set; } = 5f;
        internal float startSize = 1f;
        internal ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;

        public MainModule main { get { return new MainModule(this); } }
        public void Play() { }
        public void Stop() { }
        public void Pause() { }
        public void Simulate(float t, bool withChildren, bool restart) { }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
            public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value.constant; } }
            public float startSizeMultiplier { get { return ps.startSize; } set { ps.startSize = value; } }
            public float startDelayMultiplier { get { return ps.startDelay; } set { ps.startDelay = value; } }
            public ParticleSystemScalingMode scalingMode { get { return ps.scalingMode; } set { ps.scalingMode = value; } }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public ParticleSystemRenderMode renderMode { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
