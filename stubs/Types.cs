// Stand-in for the Unity engine (maths, physics, camera, input, assets, audio, saved prefs): a plain
// replacement written from the callers in src/, with only the members src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float k) => new Vector2(a.x * k, a.y * k);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        // The inverse of Scale; an axis scaled to 0 maps to 0.
        internal static Vector3 Unscale(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    /// <summary>
    /// The 3D box collider of an editor cell: a cube one cell (0.64) wide around its object.
    /// </summary>
    public class BoxCollider : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A one-cell (0.64) square around its object.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
    }

    public static class Physics
    {
        internal const float Half = 0.32f;

        internal static bool Covers(Vector3 centre, float x, float y)
        {
            return Math.Abs(x - centre.x) <= Half && Math.Abs(y - centre.y) <= Half;
        }

        /// <summary>
        /// Rays run along +z from the camera; the nearest enabled BoxCollider they meet is hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.Active())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                Vector3 c = go.transform.position;
                if (box != null && box.enabled && Covers(c, ray.origin.x, ray.origin.y) && c.z - Half < nearest)
                {
                    nearest = c.z - Half;
                    hit = new RaycastHit { transform = go.transform, point = new Vector3(ray.origin.x, ray.origin.y, nearest) };
                }
            }
            return hit.transform != null;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            return Engine.Active()
                .Where(go => (layerMask & (1 << go.layer)) != 0 && Physics.Covers(go.transform.position, point.x, point.y))
                .Select(go => go.GetComponent<BoxCollider2D>())
                .Where(box => box != null && box.enabled)
                .ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return OverlapPointAll(point, layerMask).FirstOrDefault();
        }
    }

    /// <summary>
    /// An orthographic camera, 100 pixels a world unit, on a 480×800 screen whose (0, 0) is the
    /// bottom left.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main;

        internal override void OnAdded()
        {
            main = this;
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (screen.x - 240) / 100, eye.y + (screen.y - 400) / 100, eye.z + screen.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)) };
        }
    }

    public static class Input
    {
        internal static bool held;
        internal static int downFrame = -1;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && held && downFrame == Engine.frame;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        /// <summary>
        /// The host moves the mouse and holds or releases its button for the frames that follow.
        /// </summary>
        public static void SetMouse(Vector3 position, bool down)
        {
            if (down && !held)
            {
                downFrame = Engine.frame + 1;
            }
            mousePosition = position;
            held = down;
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>
    /// Plays nothing aloud: each sound is printed as one line "♪ name".
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip sound)
        {
            if (sound != null)
            {
                Console.WriteLine("♪ " + sound.name);
            }
        }
    }

    /// <summary>
    /// Reads Resources/ beside the program: PATH.prefab (a template outside the scene), .txt, .wav or
    /// .png. A missing file gives null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return new[] { ".prefab", ".txt", ".wav", ".png" }
                .Select(ext => Path.Combine(root, path + ext))
                .Where(File.Exists).Select(Read).OfType<T>().FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Read).OfType<T>().ToArray()
                : new T[0];
        }

        static Object Read(string file)
        {
            if (!loaded.TryGetValue(file, out Object asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".prefab":
                        asset = Prefab(File.ReadAllLines(file));
                        break;
                    case ".txt":
                        asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                        break;
                    case ".wav":
                        asset = new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file)) };
                        break;
                    default:
                        asset = new Sprite { name = name };
                        break;
                }
                loaded[file] = asset;
            }
            return asset;
        }

        // Data bytes over bytes a second, from the fmt and data chunks.
        static float WavLength(byte[] wav)
        {
            int byteRate = 1;
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, i, 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(wav, i + 16);
                }
                else if (id == "data")
                {
                    return (float)BitConverter.ToInt32(wav, i + 4) / byteRate;
                }
            }
            return 0;
        }

        // One line an object, two spaces of indent a level: its name, then its components by class
        // name ('-' before one starts it disabled), layer=N, tag=T, inactive, scale=X,Y,Z.
        static GameObject Prefab(string[] lines)
        {
            List<GameObject> path = new List<GameObject>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] words = line.Trim().Split(' ');
                GameObject go = new GameObject(words[0], depth == 0 ? null : path[depth - 1].transform);
                path.RemoveRange(depth, path.Count - depth);
                path.Add(go);
                foreach (string word in words.Skip(1))
                {
                    string[] pair = word.Split('=');
                    if (pair[0] == "layer")
                    {
                        go.layer = int.Parse(pair[1]);
                    }
                    else if (pair[0] == "tag")
                    {
                        go.tag = pair[1];
                    }
                    else if (word == "inactive")
                    {
                        go.activeSelf = false;
                    }
                    else if (pair[0] == "scale")
                    {
                        float[] s = pair[1].Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                        go.transform.localScale = new Vector3(s[0], s[1], s[2]);
                    }
                    else
                    {
                        Type type = typeof(Object).Assembly.GetTypes().First(t => t.Name == word.TrimStart('-'));
                        Component c = go.AddComponent(type);
                        if (c is Behaviour b)
                        {
                            b.enabled = !word.StartsWith("-");
                        }
                    }
                }
            }
            return path[0];
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in the working directory, so saved data is there at the next start.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName))
            : new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Prefs.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.WriteAllText(FileName, "{}");
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
