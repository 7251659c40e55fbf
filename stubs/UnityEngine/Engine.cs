//stand-in for the Unity engine: the frame, the clock, input, saved prefs, quitting and scenes
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();

        //one frame: Start on new behaviours, Update, coroutines, bodies moved by their velocity, then destroys
        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.Call("Update");
                foreach (IEnumerator routine in behaviour.coroutines.ToList())
                {
                    if (!(routine.Current is WaitForSeconds wait && wait.until > Time.time) && !routine.MoveNext())
                    {
                        behaviour.coroutines.Remove(routine);
                    }
                }
            }
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.position += body.velocity * Time.deltaTime;
            }
            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                Transform parent = destroy.obj.transform.parent;
                if (parent == null)
                {
                    SceneManager.GetActiveScene().roots.Remove(destroy.obj);
                }
                else
                {
                    parent.children.Remove(destroy.obj.transform);
                }
            }
            SceneManager.LoadPending();
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 0.02 s every frame, where Unity's deltaTime is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public class WaitForSeconds
    {
        public float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    public static class Input
    {
        public static float horizontal;

        public static float GetAxis(string axis)
        {
            // Any other axis name gives 0 here, while Unity throws for an axis that is not set up;
            // the value also comes back as set, without Unity's smoothing.
            return axis == "Horizontal" ? horizontal : 0;
        }
    }

    //kept in PlayerPrefs.txt, one key=value a line; a missing key reads 0
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            // Each SetInt writes the file at once, while Unity keeps prefs in memory until Save or
            // quitting.
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        //the host's run ends here
        public static Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        public List<GameObject> roots = new List<GameObject>();

        //the scene's objects, children included
        public IEnumerable<GameObject> Objects()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject obj)
        {
            return obj.transform.children.ToList().SelectMany(c => Tree(c.gameObject)).Prepend(obj);
        }
    }

    public static class SceneManager
    {
        //the host builds the named scene's contents
        public static Action<Scene> sceneLoaded;
        static Scene active = new Scene();
        static string pending;

        public static Scene GetActiveScene()
        {
            return active;
        }

        //the current scene's objects go at the next frame's start or end
        public static void LoadScene(string name)
        {
            pending = name;
        }

        public static void LoadPending()
        {
            if (pending != null)
            {
                active = new Scene { name = pending };
                pending = null;
                sceneLoaded(active);
            }
        }
    }
}
