// Stand-in for the game engine's player loop. Its three public calls are the host API, for the
// programs that play the engine's part (the example, the tests): Frame, Click, Clear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool clicked;

        /// <summary>
        /// Runs one frame of dt seconds: Start for new behaviours, trigger messages, Update,
        /// coroutine steps, then the destroys that are due.
        /// </summary>
        public static void Frame(float dt)
        {
            Input.mouseDown = clicked;
            clicked = false;
            // dt is taken whole, with no cap like Unity's Time.maximumDeltaTime, so a long frame
            // moves scaled time by all of it.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            // Only Start, the trigger messages and Update are sent each frame; FixedUpdate and
            // LateUpdate, which Unity also calls, never run here.
            foreach (MonoBehaviour b in Running().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Triggers();
            foreach (MonoBehaviour b in Running().Where(b => b.started))
                Send(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
                    coroutines.Remove(c);
            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
        }

        /// <summary>Presses the left mouse button: GetMouseButtonDown(0) is true in the next frame.</summary>
        public static void Click()
        {
            clicked = true;
        }

        /// <summary>Destroys every object, and resets time and the saved settings.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
                DestroyNow(g);
            destroys.Clear();
            coroutines.Clear();
            touching.Clear();
            PlayerPrefs.values.Clear();
            Time.time = Time.unscaledTime = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.mouseDown = clicked = false;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => b && b.enabled && b.gameObject.activeInHierarchy);
        }

        /// <summary>Enter, Stay and Exit go to both objects of an overlapping pair with a trigger.</summary>
        static void Triggers()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair within the sum of their radii with a trigger on one side counts,
                    // with no Rigidbody needed and no scaling of the radius by the transform,
                    // where Unity needs a Rigidbody on one side and scales the collider.
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var pair in now)
                Contact(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Contact(pair, "OnTriggerExit");
            touching = now;
        }

        static void Contact((Collider a, Collider b) pair, string message)
        {
            foreach (Component c in pair.a.gameObject.components.ToArray())
                Send(c, message, pair.b);
            foreach (Component c in pair.b.gameObject.components.ToArray())
                Send(c, message, pair.a);
        }

        /// <summary>Calls the named method, public or not, if the component has one; errors are logged.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo method;
            if (!methods.TryGetValue((c.GetType(), message), out method))
                methods[(c.GetType(), message)] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                // The returned value is dropped, so a Start written as an IEnumerator method never
                // runs its body here, whereas Unity runs such a Start as a coroutine.
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static Component Create(Type type, GameObject owner)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = owner;
            owner.components.Add(c);
            foreach (FieldInfo f in Serialized(type))
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            return c;
        }

        internal static Type ComponentType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == typeof(Engine).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                .SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
                Send(c, "OnEnable");
        }

        internal static void Refresh(GameObject g, bool wasActive)
        {
            if (!wasActive && g.activeInHierarchy)
                Enable(g);
            else if (wasActive && !g.activeInHierarchy)
                Disable(g);
        }

        static void Enable(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                Wake(c);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Enable(child.gameObject);
        }

        static void Disable(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c.awoken && c is Behaviour b && b.enabled)
                    Send(c, "OnDisable");
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Disable(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject g)
            {
                Kill(g, g.activeInHierarchy);
                if (g.transform.parent != null)
                    g.transform.parent.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                Kill(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void Kill(GameObject g, bool active)
        {
            foreach (Component c in g.components.ToArray())
                Kill(c, active);
            foreach (Transform child in g.transform.children.ToArray())
                Kill(child.gameObject, active && child.gameObject.activeSelf);
            objects.Remove(g);
            g.destroyed = true;
        }

        static void Kill(Component c, bool active)
        {
            if (active && c is Behaviour b && b.enabled)
                Send(c, "OnDisable");
            if (c.awoken)
                Send(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>
        /// Copies original's whole GameObject with its active states, components and serialized
        /// fields; references inside the copy point at the copies. The copy is live at once.
        /// </summary>
        internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c)
                    foreach (FieldInfo f in Serialized(c.GetType()))
                        f.SetValue(pair.Value, Map(f.GetValue(c), map));
            root.name = source.name + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            if (rotation.HasValue)
                root.transform.rotation = rotation.Value;
            root.asset = false;
            if (root.activeInHierarchy)
                Enable(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.asset = parent == null;
            if (parent != null)
                copy.transform.SetParent(parent);
            copy.transform.position = source.transform.position;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (Component c in source.components)
                map[c] = c is Transform ? copy.transform : Create(c.GetType(), copy);
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            if (value is Object o)
                return map.TryGetValue(o, out copy) ? copy : o;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(Map(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    result.Add(Map(item, map));
                return result;
            }
            // An object of a class without [Serializable] is handed back as is, so the copy's
            // field shares it with the original; Unity does not serialize such a field, and the
            // copy keeps what its own field initializer set.
            if (value == null || value is string || value.GetType().IsValueType || !value.GetType().Attributes.HasFlag(TypeAttributes.Serializable))
                return value;
            object copied = Activator.CreateInstance(value.GetType(), true);
            foreach (FieldInfo f in Serialized(value.GetType()))
                f.SetValue(copied, Map(f.GetValue(value), map));
            return copied;
        }

        /// <summary>The fields the engine saves: public or [SerializeField], not static or readonly.</summary>
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }
    }
}
