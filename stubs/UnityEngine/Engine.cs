/*
 * Stand-in for Unity: time, input, logging, application paths, screen, layers, cameras, canvas,
 * 2D physics raycasts, animation, audio, sprites and fonts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception)
        {
            Host.Exceptions.Add(exception);
            Console.WriteLine(exception);
        }
        /// <summary>
        /// Does nothing here; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// This is the program's base directory, while Unity uses the project's Assets folder or
        /// the player's data folder.
        /// </summary>
        internal static string s_DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        internal static string s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "GarriVel", "PointAndClick");
        public static string dataPath => s_DataPath;
        public static string persistentDataPath => s_PersistentDataPath;
        /// <summary>
        /// Only sets the flag that ends the command loop; Unity's player would close.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Input
    {
        internal static bool s_Held, s_Down;
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && s_Held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        /// <summary>
        /// An unknown axis gives 0 here, while Unity throws ArgumentException for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0;
        internal static void EndFrame() => s_Down = false;
        internal static void Reset()
        {
            s_Held = s_Down = false;
            s_Axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(s_Names, layerName) is int i && i >= 0 && layerName != "" ? i : -1;
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | (1 << i));
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>Looks along +z; projects through its pixel rect on the host's screen.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public float farClipPlane = 1000;

        /// <summary>
        /// Enabled is not checked here; Unity returns only an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Scene.Components<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public float aspect => PixelRect.width / PixelRect.height;

        /// <summary>Half the height seen at depth z in front of the camera.</summary>
        float HalfHeight(float z) => orthographic ? orthographicSize : z * MathF.Tan(fieldOfView * MathF.PI / 360);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var r = PixelRect;
            float h = HalfHeight(p.z);
            var c = transform.position;
            return new Vector3(c.x + ((p.x - r.x) / r.width * 2 - 1) * h * aspect, c.y + ((p.y - r.y) / r.height * 2 - 1) * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var r = PixelRect;
            var d = p - transform.position;
            float h = HalfHeight(d.z);
            return new Vector3(r.x + (d.x / (h * aspect) + 1) / 2 * r.width, r.y + (d.y / h + 1) / 2 * r.height, d.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public bool pixelPerfect;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest active box along the ray; a zero direction tests the origin point alone.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var dir = direction.normalized;
            var hit = new RaycastHit2D();
            float best = float.PositiveInfinity;
            foreach (var box in Scene.Components<BoxCollider2D>().Where(b => b.enabled))
            {
                Vector2 center = (Vector2)box.transform.position + box.offset;
                Vector2 half = (Vector2)Vector3.Scale(box.transform.lossyScale, box.size) / 2;
                float tMin = 0, tMax = dir == Vector2.zero ? 0 : distance;
                bool inside = true;
                foreach (var (o, d, c, e) in new[] { (origin.x, dir.x, center.x, MathF.Abs(half.x)), (origin.y, dir.y, center.y, MathF.Abs(half.y)) })
                {
                    if (d == 0)
                        inside &= o >= c - e && o <= c + e;
                    else
                    {
                        float t1 = (c - e - o) / d, t2 = (c + e - o) / d;
                        tMin = MathF.Max(tMin, MathF.Min(t1, t2));
                        tMax = MathF.Min(tMax, MathF.Max(t1, t2));
                    }
                }
                if (inside && tMin <= tMax && tMin < best)
                {
                    best = tMin;
                    hit.collider = box;
                }
            }
            return hit;
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    /// <summary>Plays its clip for the clip's length each time it is enabled.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        float m_Time = float.PositiveInfinity;
        public bool isPlaying => clip != null && m_Time < clip.length;
        void OnEnable() => m_Time = 0;
        void Update() => m_Time += Time.deltaTime;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void CrossFade(string stateName, float normalizedTransitionDuration) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1;
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// The size is ignored here, and no pixels are held.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture.name };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }
}
