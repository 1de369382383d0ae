// Stand-in for the Unity engine (UnityEngine core): only the surface that the game's scripts call.
// It is not Unity: objects live in plain lists, and Engine (below) plays the engine's part for host/ and tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        // Clones the object's GameObject with its children, components and their field values.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            foreach (Component c in copy.AllComponentsInTree())
            {
                // Awake is sent to every cloned component, even under an inactive object; Unity
                // sends it only once the object is active.
                Engine.CallMessage(c, "Awake");
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localScale = source.transform.localScale;
            go.rectTransform.anchoredPosition = source.rectTransform.anchoredPosition;
            go.rectTransform.size = source.rectTransform.size;
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>
        /// Copies every instance field, private and unserialized ones too, and redirects references
        /// into the source tree to their clones. Unity copies only serialized fields.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    object mapped;
                    if (v != null && map.TryGetValue(v, out mapped))
                    {
                        v = mapped;
                    }
                    f.SetValue(to, v);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new RectTransform());
            Engine.Register(this);
        }

        internal RectTransform rectTransform { get { return (RectTransform)components[0]; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public IReadOnlyList<Component> Components { get { return components; } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || isAsset)
                {
                    return false;
                }
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: unlike Unity, no OnEnable or OnDisable message is sent.
            active = value;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Engine.Register(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the required components first, fills the still empty [SerializeField] references as the scene would, then calls Awake.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (Find(rc.m_Type0) == null)
                {
                    AddComponent(rc.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            // Unity's AddComponent leaves such fields null. This stub fills each one with a new
            // GameObject: a hidden asset if the field name contains "prefab", otherwise a child of
            // this object.
            FillSerializedFields(c);
            // Awake is sent even when the object is inactive, unlike Unity, which waits for
            // activation.
            Engine.CallMessage(c, "Awake");
            return c;
        }

        void FillSerializedFields(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(SerializeField), false) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (!typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject))
                    {
                        continue;
                    }
                    // A prefab is an asset outside the scene: the template that Instantiate copies.
                    GameObject go = new GameObject(f.Name);
                    if (f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        go.isAsset = true;
                    }
                    else
                    {
                        go.transform.SetParent(transform);
                    }
                    object value = go;
                    if (f.FieldType != typeof(GameObject))
                    {
                        value = go.GetComponent(f.FieldType);
                    }
                    f.SetValue(c, value);
                }
            }
        }

        internal Component Find(Type type)
        {
            return components.FirstOrDefault(x => type.IsInstanceOfType(x));
        }

        // The scene holds what the scripts look for: a missing component is added on first request.
        public Component GetComponent(Type type)
        {
            // Unity returns null for a missing component instead of adding one.
            return Find(type) ?? AddComponent(type);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        internal IEnumerable<Component> AllComponentsInTree()
        {
            foreach (Component c in components)
            {
                yield return c;
            }
            foreach (Transform child in transform.children.ToList())
            {
                foreach (Component c in child.gameObject.AllComponentsInTree())
                {
                    yield return c;
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentNode;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform parent
        {
            get { return parentNode; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            if (parentNode != null)
            {
                parentNode.children.Remove(this);
            }
            parentNode = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public void SetAsLastSibling()
        {
            if (parentNode != null)
            {
                parentNode.children.Remove(this);
                parentNode.children.Add(this);
            }
        }

        // Returns the named child (a path with '/' goes down); a missing one is made empty on first request, as the scene would hold it.
        public Transform Find(string n)
        {
            // Unity returns null when a name on the path is not found; here each missing node is
            // made.
            Transform node = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = node.children.FirstOrDefault(x => x.name == part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(node);
                }
                node = next;
            }
            return node;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        // a screen-sized rectangle unless set
        internal Vector2 size = new Vector2(1080, 1920);

        public Vector2 anchoredPosition { get; set; }
        public Rect rect { get { return new Rect(0, 0, size.x, size.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            size = axis == Axis.Vertical ? new Vector2(size.x, value) : new Vector2(value, size.y);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    /// <summary>
    /// Plays the engine's part for host/ and the tests: the frame loop, Start and Update, messages and output.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> all = new List<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        // where Debug.Log, OpenURL and the ad stand-in print
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            all.Add(c);
        }

        public static void Print(string line)
        {
            Output?.Invoke(line);
        }

        // the scene's top objects, in the order they were made
        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(x => !x.isAsset && x.transform.parent == null && !x.destroyed); }
        }

        internal static void CallMessage(Component c, string message)
        {
            Type t = c.GetType();
            string key = t.FullName + "." + message;
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m != null)
            {
                Invoke(m, c, null);
            }
        }

        // As in Unity, an exception in a script is printed and the frame goes on.
        public static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print("[exception] " + e.InnerException);
            }
        }

        // One frame: Start once for the components that became active, then Update, then the tweens.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<Component> live = all.Where(x => x is MonoBehaviour && !x.owner.destroyed).ToList();
            foreach (Component c in live)
            {
                if (!started.Contains(c) && c.owner.activeInHierarchy)
                {
                    started.Add(c);
                    CallMessage(c, "Start");
                }
            }
            foreach (Component c in live)
            {
                if (started.Contains(c) && c.owner.activeInHierarchy)
                {
                    CallMessage(c, "Update");
                }
            }
            DG.Tweening.DOTween.Step(deltaTime);
        }

        // Clears the scene, so that a new one can be built (tests start each game afresh).
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            all.Clear();
            started.Clear();
            QuitRequested = false;
            DG.Tweening.DOTween.Clear();
            UnityEngine.EventSystems.EventSystem.current = null;
            PlayerPrefs.Reload();
        }
    }
}
