// Stand-in for the Unity engine: box colliders, the character controller, and components that only
// keep the state the game sets (sound, animation, particles, text, materials).
using System;
using System.Collections.Generic;

namespace UnityEngine {

    /// <summary>A box (center, size) on its object.</summary>
    public class Collider : Component {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider o) {
            Vector3 a = transform.position + center, b = o.transform.position + o.center;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    /// <summary>Moves, never below the ground at y 0, and is grounded when it ends there.</summary>
    public class CharacterController : Collider {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion) {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour {
        public float speed = 1;
        internal Dictionary<string, object> parameters = new();
        internal string state;
        internal override void Cloned() => parameters = new();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void Play(string stateName) => state = stateName;
    }

    /// <summary>Every clip is a blank placeholder of 1 s.</summary>
    public class AnimationState {
        public float speed = 1;
        public float time;
        public float length => 1;
    }

    /// <summary>The clip played last counts as playing.</summary>
    public class Animation : Behaviour {
        Dictionary<string, AnimationState> states = new();
        internal string clip;
        internal override void Cloned() => states = new();

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public void Play(string animation) => clip = animation;
        public bool IsPlaying(string name) => clip == name;
    }

    public class ParticleEmitter : Component {
        public bool emit;
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Material {
        internal readonly Dictionary<string, Vector4> vectors = new();
        public void SetVector(string name, Vector4 vector) => vectors[name] = vector;
    }

    /// <summary>Blank placeholder art: a material and nothing drawn.</summary>
    public class Renderer : Component {
        public Material sharedMaterial = new Material();
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) { }
    }
}
