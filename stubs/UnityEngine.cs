// A plain stand-in for the Unity engine, not the engine: only the members that are called; no physics or rendering.
using System.Reflection;

namespace UnityEngine;

public static class Engine {
    internal static List<GameObject> scene = new();

    public static void Clear() => scene.Clear();

    // Awake once, Start once, Update and LateUpdate on active objects' scripts, then due InvokeRepeating calls.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        string[] messages = { "Awake", "Start", "Update", "LateUpdate" };
        // Unlike Unity, which calls Awake as soon as AddComponent or Instantiate adds a script to
        // an active object, this stub calls it at the next Frame, together with Start, Update and
        // LateUpdate for that script.
        for (int i = 0; i <= messages.Length; i++) {
            foreach (MonoBehaviour script in scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
                if (i == messages.Length) {
                    script.RunInvokes();
                } else if (script.state == Math.Min(i, 2)) {
                    script.state += i < 2 ? 1 : 0;
                    script.Call(messages[i]);
                }
            }
        }
    }
}

public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !((obj as Component)?.gameObject ?? obj).destroyed;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject source = (GameObject)original;
        // The clone is always active, whereas Unity's clone keeps the original's active state, so
        // an inactive original gives an inactive clone in Unity.
        GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        foreach (Component component in source.components.Skip(1)) {
            Component clone = (Component)Activator.CreateInstance(component.GetType());
            foreach (FieldInfo field in component.GetType().GetFields()) field.SetValue(clone, field.GetValue(component));
            copy.components.Add(clone);
            clone.gameObject = copy;
        }
        return copy;
    }

    public static void Destroy(Object obj)
    {
        // Unity destroys at the end of the current frame; this stub flags the object and takes a
        // GameObject out of the scene at once.
        obj.destroyed = true;
        Engine.scene.Remove(obj as GameObject);
    }
}

public class GameObject : Object {
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new();
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => this.activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value)
    {
        // A method that no script has is skipped silently, where Unity's SendMessage by default
        // logs an error for want of a receiver.
        foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
    internal int state;
    List<(string method, float due, float rate)> invokes = new();

    public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));

    internal void RunInvokes()
    {
        for (int i = 0; i < invokes.Count; i++) {
            var (method, due, rate) = invokes[i];
            if (Time.time >= due) {
                invokes[i] = (method, due + rate, rate);
                Call(method);
            }
        }
    }

    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation;
    public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => new Vector3();
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0f, 1f);
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

// A rotation kept as its Euler angles, each in 0..360.
public struct Quaternion {
    public Vector3 eulerAngles { get; private set; }
    public static Quaternion identity => new Quaternion();
    public static Quaternion Euler(Vector3 e) => new Quaternion { eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) };
    static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
}

public struct Color { public float a; }
public struct Bounds { public Vector3 center; }
public static class Time { public static float deltaTime, time; }
public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
public class Collider : Component { public Bounds bounds => new Bounds { center = transform.position }; }
public class Collision { public Collider collider; }
public class Rigidbody : Component { public Vector3 velocity; }
// A blank placeholder: a name and no sound.
public class AudioClip : Object { }

public class AudioSource : Component {
    public AudioClip clip;
    public bool loop;
    public bool isPlaying { get; private set; }
    public List<AudioClip> playedOneShots { get; } = new();

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
        source.transform.position = position;
        source.clip = clip;
        source.Play();
    }
}

public class Camera : Component {
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
}

public class Animator : Component { }
public struct AnimatorStateInfo { public float normalizedTime; }

public abstract class StateMachineBehaviour : Object {
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}
