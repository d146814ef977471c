// Stand-in for the Unity engine's sound, rendering and canvas components, with only the members
// that the game's scripts call. There is no sound device: a sound prints one line that names its
// clip. It is not the engine.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        private bool looping;
        private double until;

        // True for the clip's length in game time, and for a looping source until Stop.
        public bool isPlaying => looping || Engine.now < until;

        public void Play()
        {
            looping = loop;
            Sound(clip);
        }

        public void PlayOneShot(AudioClip clip) => Sound(clip);

        public void Stop()
        {
            looping = false;
            until = 0;
        }

        private void Sound(AudioClip played)
        {
            until = Engine.now + played.length;
            Console.WriteLine(FormattableString.Invariant($"sound: {played.name} (volume {volume:F2}{(looping ? ", loop" : "")})"));
        }
    }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private bool ownsMesh;

        // The first read gives the object its own instance of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!ownsMesh)
                {
                    sharedMesh = new Mesh { name = sharedMesh?.name + " Instance" };
                    ownsMesh = true;
                }
                return sharedMesh;
            }
        }
    }

    public class Canvas : Component { }
}
