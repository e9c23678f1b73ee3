// Stand-in for the game engine: UnityEngine.GameObject, a named holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A prefab loaded by Resources.Load, or a copy being built: never active.</summary>
        internal bool asset;

        /// <summary>A Transform type among types (RectTransform) replaces the plain Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.Create(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform), this);
            Engine.objects.Add(this);
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy
        {
            get { return activeSelf && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.Refresh(this, was);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>This object's and its active children's components, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> found)
        {
            if (!g.activeSelf)
                return;
            found.AddRange(g.components.OfType<T>());
            foreach (Transform child in g.transform.children)
                Collect(child.gameObject, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the components the type requires first; wakes it at once on an active object.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            Component c = Engine.Create(type, this);
            if (activeInHierarchy)
                Engine.Wake(c);
            return c;
        }
    }
}
