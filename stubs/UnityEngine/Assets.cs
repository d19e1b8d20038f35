// Stand-in for Unity's assets (ScriptableObject, Sprite, Material, Texture2D, AudioClip: named
// objects with no content) and AudioSource, which plays a clip over unscaled time: a clip that
// does not loop stops after its length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
        internal readonly float length = 1.5f;
    }

    public class AudioSource : Component
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        bool paused;
        float remaining;

        public bool isPlaying
        {
            get { return playing.Contains(this) && !paused; }
        }

        public void Play()
        {
            paused = false;
            remaining = clip != null ? clip.length : 0;
            if (!playing.Contains(this)) playing.Add(this);
        }

        public void Stop()
        {
            playing.Remove(this);
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal static void Step()
        {
            playing.RemoveAll(s => s.IsDestroyed);
            foreach (AudioSource source in playing.ToArray())
            {
                if (source.paused || source.loop) continue;
                source.remaining -= Time.FrameLength;
                if (source.remaining <= 0) source.Stop();
            }
        }
    }
}
