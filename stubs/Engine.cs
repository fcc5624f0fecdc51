// Stand-in for the Unity engine services and components that the game's scripts call: Application,
// PlayerPrefs (kept in a file in the data folder), Debug, SystemInfo (the device), Camera
// (orthographic), AudioSource and AudioClip (no sound device: playing is only marked), Animator
// (parameters only, no animation), CanvasGroup, Canvas and Sprite (no renderer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only three desktop player values exist in this stub, while Unity's RuntimePlatform also has
    /// editor, mobile and other platforms.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }

        public static RuntimePlatform platform
        {
            get
            {
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
                    : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        private static string _version;

        /// <summary>The version that the game's build file gives its script assembly, read once.</summary>
        public static string version
        {
            get
            {
                if (_version == null)
                {
                    var game = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "Assembly-CSharp");
                    _version = game.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0];
                }
                return _version;
            }
        }

        /// <summary>No browser is here: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                return _values ?? (_values = File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>());
            }
        }

        internal static void Reload()
        {
            _values = null;
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class SystemInfo
    {
        /// <summary>An id of this machine and user that stays the same across runs.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    /// <summary>An orthographic camera looking along z.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        /// <summary>The first camera of the scene on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return EngineHost.SceneComponents().OfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var eye = transform.position;
            return new Vector3((p.x - eye.x) / (2 * orthographicSize * aspect) + 0.5f,
                (p.y - eye.y) / (2 * orthographicSize) + 0.5f, p.z - eye.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (v.x - 0.5f) * 2 * orthographicSize * aspect,
                eye.y + (v.y - 0.5f) * 2 * orthographicSize, eye.z + v.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        private float _volume = 1;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool mute { get; set; }

        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub isPlaying stays true until Stop is called, since no clip actually plays
        /// out; in Unity it turns false once a non-looping clip finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            isPlaying = true;
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();

        public void SetBool(string parameter, bool value) => _parameters[parameter] = value;

        /// <summary>
        /// In this stub the trigger stays set until SetBool clears it, because no state machine
        /// consumes it; in Unity a transition that uses the trigger resets it.
        /// </summary>
        public void SetTrigger(string parameter) => _parameters[parameter] = true;

        public bool GetBool(string parameter) => _parameters.TryGetValue(parameter, out var value) && value;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Canvas : Behaviour
    {
        /// <summary>No layout runs here, so there is nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public class Sprite : Object
    {
    }
}
