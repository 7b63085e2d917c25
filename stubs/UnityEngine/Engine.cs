// Stands in for the Unity engine's loop, which the example and the tests drive: the scene, the
// calls of the scripts' event methods, plain gravity, coroutines and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The build's list of level names.
        /// </summary>
        public static List<string> Levels = new List<string>();

        /// <summary>
        /// Creates the objects of the named level.
        /// </summary>
        public static Action<string> BuildScene;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        internal static string levelToLoad;
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return scene.FindAll(g => g.active);
        }

        /// <summary>
        /// Forgets the scene, the levels, the time and PlayerPrefs, as a new start of the game.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            fresh.Clear();
            coroutines.Clear();
            Levels.Clear();
            PlayerPrefs.values.Clear();
            levelToLoad = null;
            Time.time = 0;
        }

        /// <summary>
        /// One frame of deltaTime seconds.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] started = fresh.ToArray();
            fresh.Clear();
            foreach (MonoBehaviour script in started)
            {
                Call(script, "Awake", null);
            }
            foreach (MonoBehaviour script in started)
            {
                if (script.gameObject.active)
                {
                    Call(script, "Main", null);
                    Call(script, "Start", null);
                }
            }
            CallAll("FixedUpdate");
            foreach (GameObject g in ActiveObjects())
            {
                Rigidbody body = g.rigidbody;
                if (body != null && !body.isKinematic)
                {
                    body.velocity = body.velocity + Physics.gravity * deltaTime;
                    g.transform.position = g.transform.position + body.velocity * deltaTime;
                }
            }
            CallAll("Update");
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                object wait = coroutine.Value.Current;
                if (!(wait is WaitForSeconds) || ((WaitForSeconds)wait).until <= Time.time + 1e-4f)
                {
                    coroutines.Remove(coroutine);
                    Run(coroutine.Key, coroutine.Value);
                }
            }
            if (levelToLoad != null)
            {
                Load();
            }
        }

        static void Load()
        {
            string name = levelToLoad;
            levelToLoad = null;
            scene.RemoveAll(g => !g.kept);
            fresh.RemoveAll(s => !s.gameObject.kept);
            coroutines.RemoveAll(c => !c.Key.gameObject.kept);
            Application.loadedLevelName = name;
            Application.loadedLevel = Levels.IndexOf(name);
            BuildScene(name);
        }

        static void CallAll(string methodName)
        {
            foreach (GameObject g in ActiveObjects())
            {
                foreach (Component component in g.components.ToArray())
                {
                    if (component is MonoBehaviour && !fresh.Contains((MonoBehaviour)component))
                    {
                        Call((MonoBehaviour)component, methodName, null);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the script's method of that name, private ones too, with the value where it takes
        /// one; a returned IEnumerator runs as a coroutine.
        /// </summary>
        internal static void Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            object result = method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
            if (result is IEnumerator)
            {
                Run(script, (IEnumerator)result);
            }
        }

        /// <summary>
        /// Runs the routine to its next yield, and keeps it while it goes on.
        /// </summary>
        internal static void Run(MonoBehaviour script, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(script, routine));
            }
        }
    }
}
