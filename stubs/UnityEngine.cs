// Plain stand-in for the Unity engine (UnityEngine), not the engine: an in-memory scene of game
// objects and components with the engine's life cycle (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy), messages found by name, Instantiate, PlayerPrefs, Resources and input. Nothing is
// drawn or heard. The host (example/, tests) drives it through Host: it runs the frames, presses
// keys, registers assets and names the PlayerPrefs file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>Runs one frame of the given length: Start where due, then Update, then coroutines.</summary>
        public static void RunFrame(float seconds)
        {
            // Time moves here only by the seconds each RunFrame is given, unlike Unity, where
            // realtimeSinceStartup follows the wall clock: two frames of 30 seconds put it at 60,
            // however long really passed.
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds;
            Behaviour[] live = Object.FindObjectsOfType<Behaviour>();
            foreach (Behaviour b in live)
            {
                if (b.on && !b.started)
                {
                    b.started = true;
                    Send(b, "Start", null, false);
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.on && b.started)
                {
                    Send(b, "Update", null, false);
                }
            }
            // Each coroutine takes one step per frame, whatever it yielded, unlike Unity, which
            // honours yield instructions such as WaitForSeconds: a routine that yields
            // WaitForSeconds(5) resumes on the very next RunFrame here.
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
            Input.pressed.Clear();
        }

        /// <summary>Presses a key (KeyCode) or a mouse button (int) for the next frame.</summary>
        public static void Press(object keyOrButton)
        {
            Input.pressed.Add(keyOrButton);
        }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>Keeps PlayerPrefs in a text file, one key=value a line, so that they survive a restart.</summary>
        public static void UsePrefsFile(string path)
        {
            PlayerPrefs.file = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        PlayerPrefs.values[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
        }

        /// <summary>Forgets the scene, the assets, time, input, PlayerPrefs and the application state.</summary>
        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            resources.Clear();
            Input.pressed.Clear();
            PlayerPrefs.values.Clear();
            PlayerPrefs.file = null;
            Time.realtimeSinceStartup = 0f;
            Time.deltaTime = 0f;
            Application.isQuitting = false;
            Application.loadedLevel = 0;
        }

        /// <summary>Calls the method of that name on the component's class or its bases, private ones too.</summary>
        internal static void Send(Component c, string name, object value, bool hasValue)
        {
            string key = c.GetType().FullName + "." + name + hasValue;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= (hasValue ? 1 : 0))
                        {
                            method = m;
                        }
                    }
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, method.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Brings each component under go to the state its activity asks for: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy && !c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake", null, false);
                }
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    bool on = b.awoken && b.enabledSelf && go.activeInHierarchy;
                    if (on != b.on)
                    {
                        b.on = on;
                        Send(b, on ? "OnEnable" : "OnDisable", null, false);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }
    }

    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>Runs OnDisable and OnDestroy and takes the object out of the scene; its fields stay readable.</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // Only a GameObject is destroyed here, and a component passed in is ignored, unlike
            // Unity, which removes that component; the work is also done at once, where Unity
            // waits for the end of the frame.
            if (go == null || go.destroyed)
            {
                return;
            }
            List<Component> all = new List<Component>();
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.destroyed = true;
                all.AddRange(t.gameObject.components);
            }
            Host.Refresh(go);
            foreach (Component c in all)
            {
                if (c.awoken)
                {
                    Host.Send(c, "OnDestroy", null, false);
                }
            }
            if (go.transform.parent == null)
            {
                Host.roots.Remove(go);
            }
            else
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        /// <summary>The components of that type on the scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject root in Host.roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren<T>(false));
            }
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Copies a game object's hierarchy with its components' public fields; references into the
        /// copied hierarchy point to their copies. The copy is a new root and wakes when active.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject) original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        // Only public fields are copied, unlike Unity, which also copies private
                        // fields marked SerializeField.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        {
                            if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                            {
                                f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), copies));
                            }
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            Host.roots.Add(copy);
            Host.Refresh(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, null);
            copy.activeSelfField = source.activeSelfField;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component) Activator.CreateInstance(c.GetType(), true);
                    n.go = copy;
                    copy.components.Add(n);
                    copies[c] = n;
                    if (c is Behaviour)
                    {
                        ((Behaviour) n).enabledSelf = ((Behaviour) c).enabledSelf;
                    }
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                childCopy.transform.parentField = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            Object obj = value as Object;
            Object copy;
            if (obj != null && copies.TryGetValue(obj, out copy))
            {
                return copy;
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array arrayCopy = (Array) array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool destroyed;
        private Transform ownTransform;

        public GameObject(string name) : this(name, Host.roots)
        {
        }

        internal GameObject(string name, List<GameObject> scene)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            if (scene != null)
            {
                scene.Add(this);
            }
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            activeSelfField = value;
            Host.Refresh(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.activeSelfField = state;
            }
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T) Activator.CreateInstance(typeof(T), true);
            c.go = this;
            components.Add(c);
            Host.Refresh(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T) c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in components)
                {
                    if (c is T)
                    {
                        found.Add((T) c);
                    }
                }
                foreach (Transform child in transform.children)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>Calls the method of that name on each component of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    // A component without the method is skipped silently, unlike Unity's
                    // SendMessage, which by default logs an error when nothing receives the
                    // message.
                    Host.Send(c, methodName, value, true);
                }
            }
        }

        /// <summary>The first active object of that name, or of that path of names joined by '/'.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject root in Host.roots)
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
                {
                    Transform at = t;
                    int i = path.Length - 1;
                    while (at != null && i >= 0 && at.name == path[i])
                    {
                        at = at.parent;
                        i--;
                    }
                    if (i < 0)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        internal bool on;
        internal bool started;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                enabledSelf = value;
                Host.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now, then a step each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Host.coroutines.Add(routine);
            }
        }
    }

    /// <summary>Position only: rotation and scale are kept but do not move the children.</summary>
    public class Transform : Component
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        /// <summary>A new parent keeps the world position, as in the engine.</summary>
        public Transform parent
        {
            get { return parentField; }
            set
            {
                Vector3 world = position;
                if (parentField == null)
                {
                    Host.roots.Remove(gameObject);
                }
                else
                {
                    parentField.children.Remove(this);
                }
                parentField = value;
                if (value == null)
                {
                    Host.roots.Add(gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
                position = world;
                Host.Refresh(gameObject);
            }
        }

        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.position + localPosition; }
            set { localPosition = parentField == null ? value : value - parentField.position; }
        }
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

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Lerp(float a, float b, float t)
        {
            t = Math.Max(0f, Math.Min(1f, t));
            return a + (b - a) * t;
        }

        public static float Atan2(float y, float x)
        {
            return (float) Math.Atan2(y, x);
        }

        public static float Sqrt(float f)
        {
            return (float) Math.Sqrt(f);
        }

        public static int CeilToInt(float f)
        {
            return (int) Math.Ceiling(f);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>An int from min up to max, max left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned, unlike Unity's float Range,
            // which includes max.
            return min + (float) random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float realtimeSinceStartup { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    /// <summary>In memory; with Host.UsePrefsFile each change is written to that file.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values = new Dictionary<string, string>();
        internal static string file;

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            // A value stored with SetString is read back by GetInt when it parses as an int,
            // unlike Unity, which keeps the types apart and gives the default.
            return values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.ContainsKey(key) ? values[key] : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in values)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(file, lines);
            }
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>Stand-in only: set by Quit, it ends the host's loop.</summary>
        public static bool isQuitting;

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer here, unlike Unity, which reports the platform it runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static int loadedLevel { get; internal set; }

        public static void Quit()
        {
            isQuitting = true;
        }

        /// <summary>No scene is loaded here: the level is recorded and printed.</summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Debug.Log("LoadLevel " + index);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Host.resources.TryGetValue(path, out asset) ? asset : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>A blank placeholder: no sound is held.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>No sound device: Play only asks for the clip to be heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static HashSet<object> pressed = new HashSet<object>();

        public static bool GetMouseButtonDown(int button)
        {
            return pressed.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    public class Texture : Object
    {
    }

    public class GUITexture : Behaviour
    {
    }

    /// <summary>No animation clips are loaded here: Play finds nothing to play.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying
        {
            get { return false; }
        }

        public bool Play()
        {
            return false;
        }

        public bool Play(string animation)
        {
            return false;
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public float time;
        public float length;
        public bool enabled;
        public float weight;
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Linear between its keys, held flat past either end.</summary>
    public class AnimationCurve
    {
        private Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Off Android, as here, creating one throws, as the engine does.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className)
        {
            throw new Exception("AndroidJavaObject " + className + ": Java is only on Android");
        }

        public void Dispose()
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new Exception("Java is only on Android");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw new Exception("Java is only on Android");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new Exception("Java is only on Android");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
