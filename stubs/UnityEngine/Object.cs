// Stand-in for the Unity engine: the object model (Object, Component, Behaviour, MonoBehaviour,
// GameObject, Transform). Scene order, frames and destruction live in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of all engine objects; a destroyed one compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool mDestroyed;
        private string mName;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.mDestroyed;
            bool bNull = (object)b == null || b.mDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clones a GameObject tree into the scene root.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate((GameObject)original);
        }

        /// <summary>
        /// Destroys obj at the end of the frame, or after t seconds.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroy(obj, t);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return mGameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        private readonly Transform mTransform;

        /// <summary>
        /// A new object at the scene root.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            if (inScene)
            {
                Engine.Roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        internal bool ActiveInHierarchy
        {
            get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.ActiveInHierarchy); }
        }

        public void SetActive(bool value)
        {
            mActiveSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        /// <summary>
        /// Adds a component; Awake runs when awake is set and the object is active in the scene.
        /// </summary>
        internal Component AddComponent(Type type, bool awake)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.mGameObject = this;
            mComponents.Add(component);
            if (awake && Engine.IsLive(this))
            {
                Engine.Send(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in mComponents)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Components of type T on this object and its active descendants.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject obj in Engine.ActiveObjects(this))
            {
                foreach (Component component in obj.mComponents)
                {
                    if (component is T typed)
                    {
                        found.Add(typed);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first active object in the scene with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject obj in Engine.ActiveObjects(null))
            {
                if (obj.name == name)
                {
                    return obj;
                }
            }
            return null;
        }
    }

    public sealed class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        /// <summary>
        /// Setting the parent keeps the local position; null makes the object a scene root.
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (mParent != null)
                {
                    mParent.mChildren.Remove(this);
                }
                else
                {
                    Engine.Roots.Remove(gameObject);
                }
                mParent = value;
                if (value != null)
                {
                    value.mChildren.Add(this);
                }
                else
                {
                    Engine.Roots.Add(gameObject);
                }
            }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        /// <summary>
        /// A point in this transform's space taken through every parent's position and scale.
        /// </summary>
        internal Vector3 UIPoint(Vector3 local)
        {
            Vector3 point = local;
            for (Transform t = this; t != null; t = t.mParent)
            {
                point = t.localPosition + new Vector3(t.localScale.x * point.x, t.localScale.y * point.y, t.localScale.z * point.z);
            }
            return point;
        }

        /// <summary>
        /// Whether a point in UI units lies in the local rectangle of this centre and size.
        /// </summary>
        internal bool RectContains(Vector3 center, Vector3 size, Vector3 point)
        {
            Vector3 a = UIPoint(center - size * 0.5f);
            Vector3 b = UIPoint(center + size * 0.5f);
            return point.x >= Math.Min(a.x, b.x) && point.x <= Math.Max(a.x, b.x) && point.y >= Math.Min(a.y, b.y) && point.y <= Math.Max(a.y, b.y);
        }
    }
}
