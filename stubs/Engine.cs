// Stand-in for the Unity engine: the UnityEngine types that the game's scripts use, and a host side
// (Engine) that does what the engine does around them: levels, frames of 0.02 s, the Awake, Start,
// Update and OnMouseUp messages, coroutines, Invoke timers, tweens and animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host side, not Unity API: the level builders by build index, the frame loop and the touch.
    /// </summary>
    public static class Engine
    {
        public static List<Action> levels = new List<Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<DG.Tweening.Tweener> tweens = new List<DG.Tweening.Tweener>();
        internal static int? pending;
        internal static int frame;
        internal static double now;
        static bool tapped;

        public static void Step()
        {
            if (pending != null)
            {
                foreach (GameObject o in objects) o.destroyed = true;
                objects.Clear();
                routines.Clear();
                invokes.Clear();
                tweens.Clear();
                int level = pending.Value;
                pending = null;
                levels[level]();
            }
            frame++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            now += Time.deltaTime;
            Input.down = tapped;
            tapped = false;
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (routines.Contains(c) && c.frame < frame && now >= c.wake - 1e-4) c.Next();
            }
            foreach (var i in invokes.Where(i => now >= i.at - 1e-4).ToArray())
            {
                invokes.Remove(i);
                Send(i.owner, i.method);
            }
            foreach (DG.Tweening.Tweener t in tweens.ToArray()) t.Step();
            foreach (Animator a in Live().SelectMany(o => o.GetComponents<Animator>()).ToArray()) a.Step();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
        }

        /// <summary>The live object called name, active or not; null when there is none.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A touch: the mouse button reads down in the next frame, and OnMouseUp goes to target when
        /// it is active with an enabled collider, 3D or 2D.
        /// </summary>
        public static void Tap(GameObject target)
        {
            tapped = true;
            if (target != null && target.activeInHierarchy &&
                (target.GetComponents<Collider>().Any(c => c.enabled) || target.GetComponents<Collider2D>().Any(c => c.enabled)))
            {
                // Unity sends OnMouseUp to the collider that a raycast found under the press. Here
                // target gets it directly, with no ray and no OnMouseDown.
                foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>()) Send(b, "OnMouseUp");
            }
        }

        static IEnumerable<GameObject> Live() => objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.GetComponents<MonoBehaviour>());

        /// <summary>Calls the method called name, private or public, when target has one.</summary>
        internal static void Send(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            target.GetType().GetMethod(name, flags, null, Type.EmptyTypes, null)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class SerializeField : Attribute { }

    /// <summary>
    /// Unlike Unity's Object, this one has no overloaded == or bool test. A destroyed GameObject
    /// still compares unequal to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Unity's Destroy takes any Object, including components, and removes it after the frame's
        /// updates. This stub casts to GameObject, so a component throws InvalidCastException, and
        /// it drops the object and its children at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.parent?.children.Remove(go.transform);
            Drop(go);
            Engine.routines.RemoveAll(c => c.owner.gameObject.destroyed);
            Engine.invokes.RemoveAll(i => i.owner.gameObject.destroyed);
        }

        static void Drop(GameObject go)
        {
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform.children) Drop(child.gameObject);
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        /// <summary>
        /// This stub takes any string as a tag; Unity throws for a tag the project does not define.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unity runs Awake as soon as a component is added to an active object. Here Awake and
        /// Start wait for the next Engine.Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs routine to its first yield now, the rest in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.routines.Add(c);
            c.Next();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int frame;
        internal double wake;

        internal void Next()
        {
            if (!routine.MoveNext())
            {
                Engine.routines.Remove(this);
                return;
            }
            frame = Engine.frame;
            // A yielded Coroutine counts as no wait, so the routine resumes the next frame. Unity
            // waits until that nested coroutine finishes.
            wake = Engine.now + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForFixedUpdate { }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// This is a field, so localPosition.x can be assigned in place. In Unity it is a property,
        /// where that does not compile.
        /// </summary>
        public Vector3 localPosition;
        /// <summary>
        /// Rotation is kept per object and never combined with the parent's. In Unity, rotation is
        /// the world rotation, including every parent's.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as Unity does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 at = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = at;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// <summary>Degrees; z turns first, then x, then y, as in Unity.</summary>
        public static Quaternion Euler(Vector3 e) => Axis(e.y, new Vector3(0, 1, 0)) * Axis(e.x, new Vector3(1, 0, 0)) * Axis(e.z, new Vector3(0, 0, 1));

        static Quaternion Axis(float degrees, Vector3 axis)
        {
            float half = degrees * MathF.PI / 360;
            Vector3 v = axis * MathF.Sin(half);
            return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
        }

        /// <summary>The turn whose forward points along forward, with no roll.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float toDegrees = 180 / MathF.PI;
            float flat = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return Euler(new Vector3(-MathF.Atan2(forward.y, flat) * toDegrees, MathF.Atan2(forward.x, forward.z) * toDegrees, 0));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 0.02 s; in Unity it is the time the last frame took.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        internal static bool down;

        public static bool GetMouseButtonDown(int button) => down && button == 0;
    }

    public static class Application
    {
        /// <summary>The level loads at the start of the next frame.</summary>
        public static void LoadLevel(int index) => Engine.pending = index;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);

        /// <summary>Perspective, field of view 60°: (0,0) bottom left, (1,1) top right, z the depth.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // This stub always uses a 60° view with a square shape, while Unity uses the camera's
            // fieldOfView and aspect.
            float height = 2 * p.z * MathF.Tan(MathF.PI / 6);
            return new Vector3(0.5f + p.x / height, 0.5f + p.y / height, p.z);
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;

        /// <summary>
        /// With no clip length here, a source plays until Stop is called; in Unity, a clip that
        /// does not loop stops at its end.
        /// </summary>
        public bool isPlaying => playing && enabled;

        public void Play() => playing = true;

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        readonly List<(float time, string method)> events = new List<(float, string)>();
        float playTime;

        /// <summary>Host side: at time seconds of play, calls method on this object's behaviours.</summary>
        public void AddEvent(float time, string method) => events.Add((time, method));

        internal void Step()
        {
            if (!enabled) return;
            float before = playTime;
            playTime += Time.deltaTime;
            foreach (var e in events.Where(e => e.time > before + 1e-4f && e.time <= playTime + 1e-4f))
            {
                foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>()) Engine.Send(b, e.method);
            }
        }
    }
}
