// Stand-in for the Unity engine, which is not rebuilt: only the members that the game's scripts
// and the example host call, each doing its engine work plainly so the scripts can run outside it.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        float destroyTime = float.PositiveInfinity;

        // The object leaves play once Time.time has passed t seconds more.
        public static void Destroy(Object obj, float t) {
            obj.destroyTime = Time.time + t;
        }
        internal virtual bool InPlay() {
            return Time.time < destroyTime;
        }
        public static implicit operator bool(Object obj) {
            return obj != null && obj.InPlay();
        }
    }

    public class GameObject : Object {
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject() {
            transform = AddComponent<Transform>();
        }
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component {
            foreach (Component component in components) {
                if (component is T found) return found;
            }
            return null;
        }
        // Calls the named method, private ones included, on every component; an object out of
        // play gets no more messages.
        public void SendMessage(string methodName) {
            if (!this) return;
            foreach (Component component in components.ToArray()) {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) method.Invoke(component, null);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        // The legacy shortcut to the Renderer on the same object.
        public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }

        internal override bool InPlay() {
            return base.InPlay() && gameObject.InPlay();
        }
    }

    public class MonoBehaviour : Component {
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 forward = new Vector3(0, 0, 1);

        public void Rotate(Vector3 eulers) {
            eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
        }
        // Faces the target; the roll about worldUp is not kept by this stand-in.
        public void LookAt(Vector3 target, Vector3 worldUp) {
            forward = new Vector3(target.x - position.x, target.y - position.y, target.z - position.z).normalized;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class MeshFilter : Component {
    }

    public class ParticleSystem : Component {
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }
    }

    public class AudioSource : Component {
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }
        public void PlayScheduled(double time) {
            isPlaying = true;
        }
        public void Stop() {
            isPlaying = false;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public Vector3 normalized {
            get {
                float length = System.MathF.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? new Vector3(x / length, y / length, z / length) : new Vector3(0, 0, 0);
            }
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = System.Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public override string ToString() {
            return string.Format("({0:F3}, {1:F3}, {2:F3})", x, y, z);
        }
    }

    public static class Random {
        // Both ends can come back.
        public static float Range(float min, float max) {
            return min + (max - min) * (float)(System.Random.Shared.Next() / (double)(int.MaxValue - 1));
        }
        // The upper end never comes back.
        public static int Range(int min, int max) {
            return System.Random.Shared.Next(min, max);
        }
    }

    // The host's frame loop sets both values.
    public static class Time {
        public static float time;
        public static float deltaTime;
    }
}
