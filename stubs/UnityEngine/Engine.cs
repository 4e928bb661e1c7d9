// Stand-in of the Unity engine's services: camera, screen, platform, time, log, preferences, sound,
// sprites, colliders and bodies. The host sets the screen and the platform; a sound or an opened
// address is printed, and colliders and bodies are plain data with no physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum RuntimePlatform { LinuxPlayer, OSXEditor, IPhonePlayer, Android }

    public static class Screen {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
    }

    public static class Time {
        static double elapsed, sinceLevelLoad;
        public static float time => (float)elapsed;
        public static float timeSinceLevelLoad => (float)sinceLevelLoad;
        internal static void Advance(float step) { elapsed += step; sinceLevelLoad += step; }
        internal static void Reset() { elapsed = sinceLevelLoad = 0; }
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>Follows its own position and rotation; a perspective camera sees fieldOfView degrees high.</summary>
    public class Camera : Behaviour {
        public static Camera main;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        /// <summary>v.x and v.y from 0 to 1 across the view, v.z the distance in front of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 v) {
            float halfHeight = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((v.x * 2 - 1) * halfHeight * aspect, (v.y * 2 - 1) * halfHeight, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Ray ScreenPointToRay(Vector3 p) {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
        }
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>The speaker: playing prints the clip's name.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Console.WriteLine("[sound] " + clip); }
        public void PlayOneShot(AudioClip shot) => Console.WriteLine("[sound] " + shot);
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object {
        public Sprite(string name) { this.name = name; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour {
        public float alpha = 1f;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collision {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
    }
}
