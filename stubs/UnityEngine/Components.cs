// Stand-in for Unity's built-in components and assets: Camera (a plain orthographic projection),
// Canvas, CanvasGroup, Rigidbody2D and Collision2D (no physics engine: the host hands on
// collisions), ParticleSystem, AudioSource (prints the clip: no sound device) and the named
// placeholders Sprite, Font and AudioClip (blank art).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.all.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            return new Vector3((p.x - transform.position.x) * pixelsPerUnit + Screen.width / 2f,
                (p.y - transform.position.y) * pixelsPerUnit + Screen.height / 2f, p.z - transform.position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Font : Object { }
}
