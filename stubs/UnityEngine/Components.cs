// Stand-in for the Unity engine's built-in components, yield instructions and attributes:
// plain state only, no rendering, physics or audio output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The one tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        // Plain conversions: no projection.
        public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return position; }
    }

    // Keeps the state played and the parameters set.
    public class Animator : Behaviour
    {
        public string state = "";
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// The layer and normalized time are ignored: the state is only named, where Unity starts
        /// it at that point on that layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    // Alive for its duration after it is enabled.
    public class ParticleSystem : MonoBehaviour
    {
        public float duration = 1f;
        private float enabledAt;
        void OnEnable() { enabledAt = Time.time; }
        /// <summary>
        /// withChildren is ignored, and only the time since enabling counts; Unity also counts
        /// particles that are still alive.
        /// </summary>
        public bool IsAlive(bool withChildren) { return Time.time - enabledAt < duration; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // Keeps what it was told to play; nothing is heard.
    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastPlayed;
        public bool loop, mute;
        public void Play() { lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public enum TextAnchor { UpperLeft }

    public class HideInInspector : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
