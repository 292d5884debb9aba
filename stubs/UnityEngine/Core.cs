// Stand-in for the Unity engine (not rebuilt): objects, components, transforms and the frame loop
// that the host (player/) drives. Only what the game's scripts and the player call.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Textures and sprites hold no native memory here: the garbage collector frees them.
        public static void Destroy(Object obj)
        {
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, map);
            clone.name = original.name + "(Clone)";
            clone.transform.SetParent(parent);
            foreach (Object copy in map.Values)
            {
                for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(copy) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(copy, mapped);
                        }
                    }
                }
            }
            Engine.Awake(map.Values.OfType<MonoBehaviour>());
            return clone;
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component c = (Component)component.ShallowCopy();
                c.gameObject = copy;
                if (c is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.components.Add(c);
                map[component] = c;
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Type transformType = types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
            AddComponent(transformType);
            foreach (Type t in types.Where(t => t != transformType))
            {
                AddComponent(t);
            }
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub. Unity also calls OnEnable or OnDisable on the
            // object's scripts, and Awake on any that have not yet been awoken.
            active = value;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // In this stub Awake runs here even when the object is inactive, unlike Unity, which
            // holds back Awake until the object becomes active.
            if (c is MonoBehaviour b && !Engine.loading)
            {
                Engine.Awake(new[] { b });
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, so the world position is just the sum of
            // local positions up the chain. Unity transforms the position through each parent's
            // rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // Only direct children match by exact name here, while Unity also accepts a
            // slash-separated path that descends several levels.
            return children.FirstOrDefault(c => c.name == childName);
        }

        public new string name
        {
            get { return gameObject.name; }
        }

        public void Translate(float x, float y, float z)
        {
            localPosition = localPosition + new Vector3(x, y, z);
        }

        public void Rotate(Vector3 eulers)
        {
            // Angles are added component by component and wrapped with %, so a negative sum stays
            // negative. Unity keeps eulerAngles within 0 to 360 and composes the rotation in local
            // space.
            Vector3 e = rotation.eulerAngles + eulers;
            rotation = new Quaternion { eulerAngles = new Vector3(e.x % 360, e.y % 360, e.z % 360) };
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>The stand-in's own frame loop, driven by the host: scenes, Awake/Start/Update, deltaTime.</summary>
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
        internal static string pendingScene;
        internal static bool loading;

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>Takes a tree out of the scene, as a prefab asset is.</summary>
        public static GameObject Prefab(GameObject root)
        {
            objects.Remove(root);
            foreach (Transform child in root.transform)
            {
                Prefab(child.gameObject);
            }
            return root;
        }

        public static void LoadScene(string name)
        {
            objects.Clear();
            loading = true;
            scenes[name]();
            loading = false;
            Awake(objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList());
        }

        internal static void Awake(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        private static void Call(MonoBehaviour b, string method)
        {
            try
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static List<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            while (mainThread.TryDequeue(out Action action))
            {
                action();
            }
            List<MonoBehaviour> running;
            while ((running = Running()).Any(b => !b.started))
            {
                foreach (MonoBehaviour b in running.Where(b => !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in running)
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }
    }
}
