// Stand-in for the Unity components and assets that the scripts use: renderers, sprites, sound,
// animators, particles, text, the camera and 2D/3D colliders. Sound is printed, not played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Every clip lasts a fixed 0.75 s here, unlike Unity, where the length comes from the
        /// clip's keyframes.
        /// </summary>
        public float length = 0.75f;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only logs the clip name, and isPlaying stays true until Stop, unlike Unity, where it
        /// turns false once a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            if (clip) Debug.Log("sound " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot) Debug.Log("sound " + oneShot.name);
        }

        public void Stop() => isPlaying = false;

        // As in Unity, a source with a clip and playOnAwake starts when it becomes active.
        void OnEnable()
        {
            if (playOnAwake && clip) Play();
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string _state;
        internal AnimatorStateInfo(string state) { _state = state; }
        public bool IsName(string name) => name == _state;
    }

    // No controller assets here: the state is the last trigger set, or the first state the host gives.
    public class Animator : Behaviour
    {
        public string state = "";
        /// <summary>
        /// The trigger name becomes the state at once, unlike Unity, where a trigger only fires
        /// transitions set in the controller.
        /// </summary>
        public void SetTrigger(string name) => state = name;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        AnimationClip _playing;
        float _end;
        public AnimationClip clip;

        public void AddClip(AnimationClip added, string newName)
        {
            added.name = newName;
            _clips[newName] = added;
            if (!clip) clip = added;
        }

        public bool Play() => clip && Play(clip.name);

        public bool Play(string animation)
        {
            if (!_clips.TryGetValue(animation, out _playing)) return false;
            _end = Time.time + _playing.length;
            return true;
        }

        public string playing => _playing && Time.time < _end ? _playing.name : null;
    }

    public class ParticleSystem : Component
    {
        public bool emitting = true;
        internal float rateOverTime = 10;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem _system;
            internal EmissionModule(ParticleSystem system) { _system = system; }
            public bool enabled { get { return _system.emitting; } set { _system.emitting = value; } }
            public float rateOverTimeMultiplier { get { return _system.rateOverTime; } set { _system.rateOverTime = value; } }
        }
    }

    public class Camera : Behaviour
    {
        public int pixelWidth = 1920, pixelHeight = 1080;
        public static Camera main => Engine.MainCamera();

        // Orthographic size 1: the camera shows y from -1 to 1.
        float PixelsPerUnit => pixelHeight / 2f;

        /// <summary>
        /// The camera's rotation is ignored here, unlike Unity, which converts points through the
        /// camera's full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) / PixelsPerUnit, c.y + (p.y - pixelHeight / 2f) / PixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + pixelWidth / 2f, (p.y - c.y) * PixelsPerUnit + pixelHeight / 2f, p.z - c.z);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract bool Overlaps(Vector2 point, float radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Overlaps(Vector2 point, float radius)
        {
            var s = transform.lossyScale;
            Vector2 c = transform.position;
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            var nearest = new Vector2(Mathf.Clamp(point.x, c.x - hx, c.x + hx), Mathf.Clamp(point.y, c.y - hy, c.y + hy));
            return Vector2.Distance(nearest, point) <= radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Overlaps(Vector2 point, float r)
        {
            var s = transform.lossyScale;
            return Vector2.Distance(transform.position, point) <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) + r;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Boxes are compared axis-aligned, ignoring rotation, unlike Unity's oriented box
        /// colliders.
        /// </summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 ha = Vector3.Scale(size, transform.lossyScale) / 2, hb = Vector3.Scale(other.size, other.transform.lossyScale) / 2;
            return Math.Abs(a.x - b.x) <= Math.Abs(ha.x) + Math.Abs(hb.x) && Math.Abs(a.y - b.y) <= Math.Abs(ha.y) + Math.Abs(hb.y)
                && Math.Abs(a.z - b.z) <= Math.Abs(ha.z) + Math.Abs(hb.z);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }
}
