// Stand-in for Unity's player loop, and for the field values that a scene holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public const float Paso = 0.02f;
        const BindingFlags Miembros = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static int pasos;
        static double tiempo => pasos * (double)Paso;
        internal static readonly List<GameObject> objetos = new();
        internal static readonly List<Coroutine> corrutinas = new();
        internal static readonly HashSet<(int, int)> capasIgnoradas = new();
        static readonly List<(Object obj, double hora)> destrucciones = new();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contactos = new();

        /// <summary>
        /// Asigna un campo [SerializeField] o una propiedad [field: SerializeField], como los datos de una escena
        /// </summary>
        public static void Asignar(object objeto, string nombre, object valor) =>
            Campos(objeto.GetType()).First(f => f.Name == nombre || f.Name == $"<{nombre}>k__BackingField").SetValue(objeto, valor);

        /// <summary>
        /// Avanza el juego los segundos dados, en pasos fijos
        /// </summary>
        public static void Avanzar(float segundos)
        {
            for (int n = (int)MathF.Round(segundos / Paso); n > 0; n--)
                Avanzar();
        }

        /// <summary>
        /// Awake and Start of new components run at the start of the next step, and Update runs
        /// once per step right after FixedUpdate. In Unity, Awake runs when a component is added to
        /// an active object, and Update runs per frame, independent of fixed steps.
        /// </summary>
        static void Avanzar()
        {
            pasos++;
            var nuevos = Activos().Where(c => !c.iniciado).ToList();
            foreach (var c in nuevos)
            {
                c.iniciado = true;
                Llamar(c, "Awake");
            }
            foreach (var c in nuevos)
                Llamar(c, "Start");
            foreach (var c in Activos())
                Llamar(c, "FixedUpdate");
            foreach (var o in objetos.Where(o => o.activeSelf))
                foreach (var r in o.componentes.OfType<Rigidbody2D>())
                    o.transform.position += r.linearVelocity * Paso;
            Contactos();
            foreach (var c in Activos())
                Llamar(c, "Update");
            foreach (var c in corrutinas.ToList())
                if (c.hasta <= tiempo + 1e-4 && corrutinas.Contains(c))
                    Seguir(c);
            foreach (var d in destrucciones.ToList())
                if (d.hora <= tiempo + 1e-4 && destrucciones.Remove(d))
                    Quitar(d.obj);
        }

        static List<MonoBehaviour> Activos() =>
            objetos.Where(o => o.activeSelf).SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();

        // Los mensajes se buscan por nombre, también los privados
        static void Llamar(MonoBehaviour c, string metodo, params object[] args)
        {
            if (c.destruido || !c.gameObject.activeSelf) return;
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(metodo, Miembros);
                if (m != null)
                {
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Every box overlap counts as a trigger, and only OnTriggerEnter2D is sent, with no stay
        /// or exit messages.
        /// </summary>
        static void Contactos()
        {
            var cajas = objetos.Where(o => o.activeSelf).SelectMany(o => o.componentes.OfType<BoxCollider2D>()).ToList();
            var ahora = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < cajas.Count; i++)
                for (int j = i + 1; j < cajas.Count; j++)
                {
                    BoxCollider2D a = cajas[i], b = cajas[j];
                    Vector2 d = a.transform.position - b.transform.position;
                    if (capasIgnoradas.Contains((a.gameObject.layer, b.gameObject.layer))
                        || MathF.Abs(d.x) * 2 >= a.size.x + b.size.x || MathF.Abs(d.y) * 2 >= a.size.y + b.size.y)
                        continue;
                    ahora.Add((a, b));
                    if (contactos.Contains((a, b))) continue;
                    foreach (var c in a.gameObject.componentes.OfType<MonoBehaviour>().ToList())
                        Llamar(c, "OnTriggerEnter2D", b);
                    foreach (var c in b.gameObject.componentes.OfType<MonoBehaviour>().ToList())
                        Llamar(c, "OnTriggerEnter2D", a);
                }
            contactos = ahora;
        }

        internal static Coroutine Iniciar(MonoBehaviour dueño, IEnumerator rutina)
        {
            var c = new Coroutine { dueño = dueño, rutina = rutina };
            corrutinas.Add(c);
            Seguir(c);
            return c;
        }

        static void Seguir(Coroutine c)
        {
            if (!c.rutina.MoveNext())
                corrutinas.Remove(c);
            else
                c.hasta = tiempo + (c.rutina.Current is WaitForSeconds w ? w.segundos : 0);
        }

        internal static void Destruir(Object obj, float t) => destrucciones.Add((obj, tiempo + t));

        static void Quitar(Object obj)
        {
            obj.destruido = true;
            if (obj is GameObject o)
            {
                objetos.Remove(o);
                o.componentes.ForEach(c => c.destruido = true);
                corrutinas.RemoveAll(c => c.dueño.gameObject == o);
            }
            else if (obj is Component c)
            {
                c.gameObject.componentes.Remove(c);
                corrutinas.RemoveAll(x => x.dueño == c);
            }
        }

        internal static void Vaciar()
        {
            foreach (var o in objetos.ToList())
                Quitar(o);
            destrucciones.Clear();
            contactos.Clear();
        }

        internal static GameObject Copiar(GameObject original, Vector2 posicion)
        {
            var copia = new GameObject(original.name + "(Clone)") { layer = original.layer };
            copia.transform.position = posicion;
            var mapa = new Dictionary<object, object> { [original] = copia };
            foreach (var c in original.componentes)
            {
                var nuevo = (Component)c.Clonar();
                nuevo.gameObject = copia;
                if (nuevo is MonoBehaviour m) m.iniciado = false;
                copia.componentes.Add(nuevo);
                mapa[c] = nuevo;
            }
            // Las referencias a lo propio del original pasan a la copia
            foreach (var c in copia.componentes)
                foreach (var f in Campos(c.GetType()))
                    if (f.GetValue(c) is object v && mapa.TryGetValue(v, out var propio))
                        f.SetValue(c, propio);
            copia.SetActive(true);
            return copia;
        }

        internal static IEnumerable<FieldInfo> Campos(Type tipo)
        {
            for (var t = tipo; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(Miembros))
                    yield return f;
        }
    }
}
