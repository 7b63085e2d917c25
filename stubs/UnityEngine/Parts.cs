// Stands in for the Unity engine's parts and services: only the members that the game's scripts
// call, doing the plain work that the scripts need to run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        /// <summary>
        /// The ball's spin is not simulated.
        /// </summary>
        public void AddTorque(Vector3 torque)
        {
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing; each sound is a printed line.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            MonoBehaviour.print("sound " + clip.name + " at volume " + volumeScale.ToString("0.##", CultureInfo.InvariantCulture));
        }

        public void Play()
        {
            MonoBehaviour.print("music " + clip.name + " at volume 1");
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return HasKey(key) ? (int)values[key] : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
    }

    public static class Resources
    {
        /// <summary>
        /// The game's art is missing: a blank prefab of that name, with a Renderer and a TextMesh,
        /// outside the scene.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject prefab = new GameObject(path);
            Engine.scene.Remove(prefab);
            prefab.AddComponent<Renderer>();
            prefab.AddComponent<TextMesh>();
            return prefab;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static int loadedLevel;

        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.Levels[index]);
        }
    }

    /// <summary>
    /// A plain GET through the machine's HTTP proxy setting, done when it is made.
    /// </summary>
    public class WWW
    {
        public string text = "";
        public string error;

        public WWW(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
