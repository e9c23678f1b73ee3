// Stand-in for the game engine: the component classes the scripts use. Positions follow the parent;
// rotation and scale do not compose down the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentsInChildren<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            // Ancestors are searched whether they are active or not, where Unity by default skips
            // inactive GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            // options is ignored: no error comes when no component has the method, as Unity's
            // RequireReceiver gives.
            foreach (Component c in owner.components.ToArray())
                Engine.Send(c, methodName);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            for (Transform t = transform; t != null; t = t.parent)
                t.SendMessage(methodName, options);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (awoken && owner.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // The yielded value is never read, so each yield, a WaitForSeconds too, waits one
            // frame here, unlike Unity.
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Keeps the world position; the object goes active or inactive with its new parent.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool was = owner.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = world;
            Engine.Refresh(owner, was);
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    /// <summary>A sphere of radius around its transform.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any camera is taken, tagged or not; Unity takes only an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it goes false when a clip that does
        /// not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Plays its clip for the clip's length of game time.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        float end;

        public bool isPlaying { get { return clip != null && Time.time < end; } }
        public void Play() { end = Time.time + clip.length; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
