// Stands in for the game engine that the scripts in src/ were written for: its objects, components,
// input, time and frame, with only the members that the scripts and the example's start call.
// Engine is the stand-in's own: the host builds scenes into it and runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
        public static int? sceneToLoad;
        public static bool quit;

        /// <summary>A fresh start: the host then builds the first scene, which clears the last.</summary>
        public static void Reset()
        {
            quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Hold(new KeyCode[0]);
        }

        /// <summary>Empties the scene before another is built.</summary>
        public static void Clear()
        {
            objects.Clear();
            destroys.Clear();
            sceneToLoad = null;
        }

        public static GameObject Find(string name) => objects.Find(o => o.name == name);

        /// <summary>Tells both objects that they touch, as the physics would: message is OnTriggerEnter2D,
        /// OnTriggerStay2D, OnTriggerExit2D or OnCollisionEnter2D.</summary>
        public static void Contact(string message, GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                self.SendMessage(message, message == "OnCollisionEnter2D" ? new Collision2D { gameObject = other } : other.GetComponent<Collider2D>());
        }

        /// <summary>One frame of dt seconds: starts what is new, lets the host report contacts, updates,
        /// lets forces act, carries out due destroys and moves time on.</summary>
        public static void Frame(float dt, Action contacts)
        {
            Time.deltaTime = dt * Time.timeScale;
            Each(b => { if (!b.started) { b.started = true; b.Call("Start", null); } });
            contacts?.Invoke();
            Each(b => { if (b.started) b.Call("Update", null); });
            foreach (var o in objects.Where(o => o.activeSelf))
                o.GetComponent<Rigidbody2D>()?.Simulate();
            foreach (var due in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                objects.Remove(due.Key);
                destroys.Remove(due.Key);
            }
            Time.time += Time.deltaTime;
        }

        static void Each(Action<MonoBehaviour> call)
        {
            foreach (var o in objects.ToList())
                if (o.activeSelf)
                    o.components.OfType<MonoBehaviour>().ToList().ForEach(call);
        }
    }

    public class Object
    {
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
            }
            return copy as T;
        }

        /// <summary>Takes the object out of the scene at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys[(GameObject)obj] = Time.time + t;
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (var type in components)
                AddComponent(type);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Calls the named method, private ones too, on every script of this object while it is active.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (activeSelf)
                foreach (var b in components.OfType<MonoBehaviour>().ToList())
                    b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>World position: a child moves with its parent.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 right => Vector3.right;

        public void Translate(Vector3 translation) => position += translation;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1;
        Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;

        /// <summary>The frame's forces reach the velocity (mass 1), and the body moves by it; no gravity or collisions.</summary>
        internal void Simulate()
        {
            velocity += force * Time.deltaTime;
            force = new Vector2(0, 0);
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Camera : Component { }

    public class Animator : Component
    {
        public Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        /// <summary>With no animations to consume it, a trigger stays set.</summary>
        public void SetTrigger(string name) => values[name] = true;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { A, D, S, W, F, Space, Escape, LeftControl, Mouse0, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = held;

        /// <summary>The host gives the keys held in the coming frame.</summary>
        public static void Hold(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        public static bool GetButtonDown(string buttonName) =>
            buttonName == "Jump" ? GetKeyDown(KeyCode.Space) : GetKeyDown(KeyCode.LeftControl) || GetKeyDown(KeyCode.Mouse0);

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A)
            : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);

        static float Axis(KeyCode arrow, KeyCode letter) => held.Contains(arrow) || held.Contains(letter) ? 1 : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host loads the scene after the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
