// Stand-in for Unity's audio, animator and sprite parts: sounds are printed as they play, art is a named placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public bool loop;
        bool heard;

        /// <summary>
        /// Unlike Unity, isPlaying comes from loop, enabled, mute and whether the object is active,
        /// not from Play or Stop.
        /// </summary>
        public bool isPlaying => loop && enabled && !mute && gameObject.activeInHierarchy;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }

        internal void Hear()
        {
            if (heard != isPlaying)
            {
                heard = isPlaying;
                Console.WriteLine((heard ? "music plays: " : "music stops: ") + clip.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetBool(string name, bool value)
        {
            var was = parameters.GetValueOrDefault(name);
            parameters[name] = value;
            // Calls the mapped method when a bool goes from false to true, which Unity's SetBool
            // never does.
            if (value && !was && events.TryGetValue(name, out var function))
            {
                Engine.Send(gameObject, function);
            }
        }
    }
}
