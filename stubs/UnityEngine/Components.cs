// Stand-in for the Unity engine's built-in components (Camera, AudioSource, BoxCollider), clips,
// Debug and the inspector attributes. Sounds are printed as "[sound] <clip name>".
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The AudioSource on the camera's object.
        /// </summary>
        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            if (volume > 0 && clip != null)
            {
                Console.WriteLine("[sound] " + clip.name);
            }
        }
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size;
        public Vector3 center;

        /// <summary>
        /// Whether a point in UI units lies in the box, taken through the object's transforms.
        /// </summary>
        internal bool Contains(Vector3 point)
        {
            return transform.RectContains(center, size, point);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[warning] " + message);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
