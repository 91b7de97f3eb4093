// Stands in for the Unity engine's sprites, animation, camera, sound, log and UI. Nothing is drawn:
// they hold the values the scripts set, and sounds and logs are written to the output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A name only.</summary>
    public class Sprite : Object { }

    /// <summary>A name only.</summary>
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public bool enabled { get => on; set => on = value; }
    }

    /// <summary>Holds the parameters the scripts set.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed = 1;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => Engine.Active().Where(o => o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Writes the clip's name to the output; a null clip plays nothing.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip) Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
