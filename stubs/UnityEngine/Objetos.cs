// Stand-in for Unity: objects, components and values, only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destruido;
        internal Object Clonar() => (Object)MemberwiseClone();
        public static void Destroy(Object obj, float t = 0) => Motor.Destruir(obj, t);
        /// <summary>
        /// The rotation is ignored, and the copy is set active even when the original is inactive.
        /// Unity keeps the original's active state on the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation) => Motor.Copiar(original, position);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new();
        public Transform transform { get; } = new();
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Motor.objetos.Add(this);
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent, and a child's own flag is all that Find and the loop
        /// check. In Unity, deactivating a parent also deactivates its children in the hierarchy.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Motor.objetos.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            // Como el serializador de Unity: los UnityEvent serializados nunca quedan nulos
            foreach (var f in Motor.Campos(typeof(T)))
                if (f.FieldType == typeof(UnityEvent) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.GetValue(c) == null)
                    f.SetValue(c, new UnityEvent());
            componentes.Add(c);
            return c;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) is not null;
    }

    public class Transform
    {
        Vector2 local;
        Transform parent;

        public Vector2 position
        {
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            var mundo = position;
            parent = p;
            position = mundo;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class MonoBehaviour : Component
    {
        internal bool iniciado;
        public Coroutine StartCoroutine(IEnumerator routine) => Motor.Iniciar(this, routine);
        public void StopCoroutine(Coroutine routine) => Motor.corrutinas.Remove(routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour dueño;
        internal IEnumerator rutina;
        internal double hasta;
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) => segundos = seconds;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);
    }

    public static class Physics2D
    {
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            Motor.capasIgnoradas.Add((layer1, layer2));
            Motor.capasIgnoradas.Add((layer2, layer1));
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> valores = new();
        public void SetBool(string name, bool value) => valores[name] = value;
        public bool GetBool(string name) => valores.GetValueOrDefault(name);
    }

    // Los altavoces: cada sonido se escribe en la consola
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying never turns false here, while in Unity it does once the clip ends.
            isPlaying = true;
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} suena: {clip?.name}");
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new(0, 0);
        public static Vector2 right => new(1, 0);
        public static Vector2 left => new(-1, 0);
        public Vector2 normalized => MathF.Sqrt(x * x + y * y) is var m && m > 1e-5f ? this * (1 / m) : zero;
        public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction oyentes;
        public void AddListener(UnityAction call) => oyentes += call;
        public void Invoke() => oyentes?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene activa;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => activa;

        // Las escenas no existen: quien se suscribe a sceneLoaded construye el nivel
        public static void LoadScene(string sceneName)
        {
            Motor.Vaciar();
            activa = new Scene { name = sceneName };
            sceneLoaded?.Invoke(activa, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Started, Performed, Canceled }

    public class InputAction
    {
        // Lo que el componente PlayerInput pasa a cada acción
        public readonly struct CallbackContext(InputActionPhase phase, object value = null)
        {
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public T ReadValue<T>() where T : struct => value is T v ? v : default;
        }
    }
}
