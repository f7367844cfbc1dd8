// Stand-in for the Unity engine's built-in components: Camera, Skybox, colliders and audio. There is
// no renderer, physics engine or sound device: a collider is a reach, audio keeps its state only.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera.</summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }
    }

    public class Skybox : Behaviour { }

    /// <summary>A trigger: the player's CharacterController entering within radius sends OnTriggerEnter.</summary>
    public class Collider : Behaviour
    {
        public float radius = 1f;
    }

    public class CharacterController : Collider { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float minDistance = 1f;
        public bool loop;

        public void Play() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
