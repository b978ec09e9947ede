// Stand-in for the Unity engine's player loop: the scene, frames, messages, cloning and
// destruction. The host (stubs/Host.cs) drives it one frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Roots of the scene in creation order.
        /// </summary>
        internal static readonly List<GameObject> Roots = new List<GameObject>();

        private static readonly List<KeyValuePair<Object, float>> mPendingDestroys = new List<KeyValuePair<Object, float>>();

        /// <summary>
        /// Game time in seconds.
        /// </summary>
        private static float mNow;

        /// <summary>
        /// Destroys the whole scene, so that a new one can be built.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject root in Roots)
            {
                MarkDestroyed(root);
            }
            Roots.Clear();
            mPendingDestroys.Clear();
        }

        /// <summary>
        /// Active objects under root (the whole scene for null), depth first, parents before
        /// children.
        /// </summary>
        internal static List<GameObject> ActiveObjects(GameObject root)
        {
            List<GameObject> found = new List<GameObject>();
            if (root == null)
            {
                foreach (GameObject obj in Roots)
                {
                    AddActive(obj, found);
                }
            }
            else if (root.ActiveInHierarchy)
            {
                AddActive(root, found);
            }
            return found;
        }

        private static void AddActive(GameObject obj, List<GameObject> found)
        {
            if (!obj.mActiveSelf)
            {
                return;
            }
            found.Add(obj);
            foreach (Transform child in obj.transform.mChildren)
            {
                AddActive(child.gameObject, found);
            }
        }

        /// <summary>
        /// Whether obj is active and in the scene rather than in a loaded view.
        /// </summary>
        internal static bool IsLive(GameObject obj)
        {
            Transform t = obj.transform;
            while (t.mParent != null)
            {
                t = t.mParent;
            }
            return obj.ActiveInHierarchy && Roots.Contains(t.gameObject);
        }

        /// <summary>
        /// One frame: Start for new behaviours, Update for all, then the due destroys.
        /// </summary>
        internal static void RunFrame()
        {
            mNow += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in ActiveObjects(null))
            {
                foreach (Component component in obj.mComponents)
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.mStarted && IsRunning(behaviour))
                {
                    behaviour.mStarted = true;
                    Send(behaviour, "Start");
                }
            }
            // Only Start and Update run each frame in this stub, while Unity also sends
            // LateUpdate, FixedUpdate, OnEnable and OnDisable.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            for (int i = 0; i < mPendingDestroys.Count; i++)
            {
                if (mPendingDestroys[i].Value <= mNow + 0.0001f)
                {
                    Object obj = mPendingDestroys[i].Key;
                    mPendingDestroys.RemoveAt(i--);
                    DestroyNow(obj);
                }
            }
            Input.EndFrame();
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.mDestroyed && behaviour.enabled && IsLive(behaviour.gameObject);
        }

        /// <summary>
        /// Calls a message method by name, public or not, declared on the class or a base class.
        /// </summary>
        internal static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // Only parameterless methods are found, and each is bound to Action, so a Start
                // written as a coroutine, which Unity runs, throws here instead.
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    ((Action)Delegate.CreateDelegate(typeof(Action), component, method))();
                    return;
                }
            }
        }

        /// <summary>
        /// Clones the tree of original to the scene root; Awake runs on the clone's active parts.
        /// </summary>
        internal static GameObject Instantiate(GameObject original)
        {
            GameObject clone = Clone(original, null);
            clone.name = original.name + "(Clone)";
            foreach (GameObject obj in ActiveObjects(clone))
            {
                foreach (Component component in obj.mComponents.ToArray())
                {
                    Send(component, "Awake");
                }
            }
            return clone;
        }

        private static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject obj = new GameObject(source.name, parent == null);
            obj.mActiveSelf = source.mActiveSelf;
            obj.transform.localPosition = source.transform.localPosition;
            obj.transform.localScale = source.transform.localScale;
            obj.transform.localEulerAngles = source.transform.localEulerAngles;
            if (parent != null)
            {
                obj.transform.parent = parent;
            }
            foreach (Component component in source.mComponents)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = obj.AddComponent(component.GetType(), false);
                // Only public instance fields are copied, and references are copied as they stand,
                // so a field pointing into the original tree still points there. Unity's
                // Instantiate also copies [SerializeField] private fields and remaps such
                // references to the clone.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(copy, field.GetValue(component));
                    }
                }
            }
            foreach (Transform child in source.transform.mChildren)
            {
                Clone(child.gameObject, obj.transform);
            }
            return obj;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                mPendingDestroys.Add(new KeyValuePair<Object, float>(obj, mNow + t));
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed)
            {
                return;
            }
            // No OnDestroy message is sent here, unlike Unity, which calls it on each destroyed
            // behaviour.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                Roots.Remove(gameObject);
                MarkDestroyed(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.mComponents.Remove(component);
                component.mDestroyed = true;
            }
            else
            {
                obj.mDestroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject obj)
        {
            obj.mDestroyed = true;
            foreach (Component component in obj.mComponents)
            {
                component.mDestroyed = true;
            }
            foreach (Transform child in obj.transform.mChildren)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }
}
