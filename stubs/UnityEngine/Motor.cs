// Stand-in for the Unity engine's player loop: scenes built by the host's builders, the lifecycle
// in Unity's order, fixed frames, coroutines, Invoke, Destroy at the end of the frame and the log.
// The host (ejemplo/, tests/) drives it through RegistrarEscena, CargarEscena, Avanzar and Pulsar.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public const float paso = 0.02f;
        internal static int cuadro;
        internal static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly HashSet<GameObject> persistentes = new HashSet<GameObject>();
        static readonly List<GameObject> nuevos = new List<GameObject>();
        internal static bool construyendo;
        static readonly Dictionary<string, Action> escenas = new Dictionary<string, Action>();
        static string escenaPendiente;
        public static string escenaActual { get; private set; }
        static readonly List<Coroutine> corrutinas = new List<Coroutine>();
        static readonly List<(MonoBehaviour dueño, string metodo, double hora)> invocaciones = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> porDestruir = new List<Object>();
        internal static HashSet<string> teclas = new HashSet<string>();
        static HashSet<string> teclasPedidas = new HashSet<string>();

        /// <summary>Every line logged (Debug.Log, sounds, scene loads, errors), as it happens.</summary>
        public static event Action<string> registro;
        public static readonly List<string> historial = new List<string>();
        public static readonly List<Exception> errores = new List<Exception>();

        public static void RegistrarEscena(string nombre, Action constructor) => escenas[nombre] = constructor;

        public static void Log(string linea)
        {
            historial.Add(linea);
            registro?.Invoke(linea);
        }

        /// <summary>Destroys every object, persistent ones too, and sets the clock back to zero.</summary>
        public static void Reiniciar()
        {
            foreach (GameObject g in objetos) Marcar(g);
            objetos.Clear(); persistentes.Clear(); corrutinas.Clear(); invocaciones.Clear(); porDestruir.Clear();
            historial.Clear(); errores.Clear(); teclas.Clear(); teclasPedidas.Clear();
            Fisica.contactos.Clear(); Object.porId.Clear();
            cuadro = 0; escenaPendiente = null; escenaActual = null;
        }

        /// <summary>
        /// The scene is built, awakened and enabled within this call, whereas Unity's
        /// SceneManager.LoadScene completes on the next frame.
        /// </summary>
        public static void CargarEscena(string nombre)
        {
            foreach (GameObject g in objetos.Where(o => !persistentes.Contains(o.transform.root.gameObject)).ToList())
            {
                g.activo = false;
                Sincronizar(g, false);
                Marcar(g);
            }
            objetos.RemoveAll(o => o.destruido);
            escenaActual = nombre;
            construyendo = true;
            try { escenas[nombre](); }
            finally { construyendo = false; }
            List<GameObject> hechos = nuevos.ToList();
            nuevos.Clear();
            foreach (GameObject g in hechos) Sincronizar(g, false);
            Log("Escena cargada: " + nombre);
        }

        internal static void PedirEscena(string nombre) => escenaPendiente = nombre;

        /// <summary>Presses a key (e, r, c, space, escape) for the next frame.</summary>
        public static void Pulsar(string tecla) => teclasPedidas.Add(tecla);

        public static void Avanzar(float segundos)
        {
            int n = (int)Math.Round(segundos / paso);
            for (int i = 0; i < n; i++) Paso();
        }

        /// <summary>
        /// No FixedUpdate is called in this loop, and the destruction below sends no OnDestroy,
        /// unlike Unity. Each frame here stands for one fixed step.
        /// </summary>
        public static void Paso()
        {
            cuadro++;
            Fisica.Paso();
            Corrutinas(true);
            teclas = teclasPedidas;
            teclasPedidas = new HashSet<string>();
            List<MonoBehaviour> todos = Comportamientos();
            foreach (MonoBehaviour m in todos)
                if (m.isActiveAndEnabled && m.despierto && !m.iniciado) { m.iniciado = true; Llamar(m, "Start"); }
            foreach (MonoBehaviour m in todos)
                if (m.isActiveAndEnabled && m.iniciado) Llamar(m, "Update");
            Corrutinas(false);
            foreach (var i in invocaciones.Where(i => i.hora <= Time.tiempo + 1e-6).ToList())
            {
                invocaciones.Remove(i);
                if (i.dueño) Llamar(i.dueño, i.metodo);
            }
            foreach (Animator a in Buscar<Animator>().ToList()) a.Avanzar(paso);
            foreach (MonoBehaviour m in todos)
                if (m.isActiveAndEnabled && m.iniciado) Llamar(m, "LateUpdate");
            foreach (Object o in porDestruir.ToList())
            {
                if (o is GameObject g) { g.activo = false; Sincronizar(g, true); Marcar(g); g.transform.parent?.hijos.Remove(g.transform); }
                else if (o is Component c)
                {
                    c.destruido = true;
                    if (c is Behaviour b) Sincronizar(b);
                    c.gameObject.componentes.Remove(c);
                }
            }
            porDestruir.Clear();
            objetos.RemoveAll(o => o.destruido);
            teclas.Clear();
            if (escenaPendiente != null)
            {
                string e = escenaPendiente;
                escenaPendiente = null;
                CargarEscena(e);
            }
        }

        static void Marcar(GameObject g)
        {
            g.destruido = true;
            foreach (Component c in g.componentes) c.destruido = true;
            foreach (Transform h in g.transform.hijos) Marcar(h.gameObject);
        }

        internal static void Registrar(GameObject g)
        {
            objetos.Add(g);
            if (construyendo) nuevos.Add(g);
        }

        internal static void Destruir(Object o)
        {
            if (o && !porDestruir.Contains(o)) porDestruir.Add(o);
        }

        internal static IEnumerable<T> Buscar<T>() where T : Object
        {
            foreach (GameObject g in objetos.ToList())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T t) { yield return t; continue; }
                foreach (Component c in g.componentes.ToList())
                    if (c is T tc && !c.destruido) yield return tc;
            }
        }

        /// <summary>Finds an object by name, active ones first (for the host).</summary>
        public static GameObject Objeto(string nombre) =>
            objetos.Where(o => !o.destruido && o.name == nombre).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();

        static List<MonoBehaviour> Comportamientos() =>
            objetos.ToList().SelectMany(g => g.componentes.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake, OnEnable and OnDisable for a GameObject (and its children) whose state changed.</summary>
        internal static void Sincronizar(GameObject g, bool hijos)
        {
            foreach (Behaviour b in g.componentes.OfType<Behaviour>().ToList()) Sincronizar(b);
            if (hijos)
                foreach (Transform h in g.transform.hijos.ToList()) Sincronizar(h.gameObject, true);
        }

        internal static void Sincronizar(Behaviour b)
        {
            bool activo = b.gameObject.activeInHierarchy && !b.destruido;
            if (activo && !b.despierto && !construyendo)
            {
                b.despierto = true;
                Llamar(b as MonoBehaviour, "Awake");
            }
            bool debe = b.despierto && b.isActiveAndEnabled;
            if (debe && !b.reportado)
            {
                b.reportado = true;
                b.AlHabilitar();
                Llamar(b as MonoBehaviour, "OnEnable");
            }
            else if (!debe && b.reportado)
            {
                b.reportado = false;
                b.AlDeshabilitar();
                Llamar(b as MonoBehaviour, "OnDisable");
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> metodos = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Calls a script's method by name, private ones too; an exception is logged as Unity does.</summary>
        internal static void Llamar(MonoBehaviour m, string nombre, params object[] args)
        {
            if (m == null || m.destruido) return;
            var clave = (m.GetType(), nombre, args.Length);
            if (!metodos.TryGetValue(clave, out MethodInfo mi))
            {
                for (Type t = m.GetType(); t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(x => x.Name == nombre && x.GetParameters().Length == args.Length);
                metodos[clave] = mi;
            }
            if (mi == null) return;
            try
            {
                mi.Invoke(m, args);
            }
            catch (TargetInvocationException ex)
            {
                errores.Add(ex.InnerException);
                Log("ERROR " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message + " en " + m.GetType().Name + "." + nombre);
            }
        }

        internal static Coroutine IniciarCorrutina(MonoBehaviour m, IEnumerator rutina)
        {
            Coroutine c = new Coroutine { dueño = m, rutina = rutina };
            AvanzarCorrutina(c);
            if (!c.detenida) corrutinas.Add(c);
            return c;
        }

        static void AvanzarCorrutina(Coroutine c)
        {
            bool sigue;
            try { sigue = c.rutina.MoveNext(); }
            catch (Exception ex)
            {
                errores.Add(ex);
                Log("ERROR " + ex.GetType().Name + ": " + ex.Message + " en " + c.dueño.GetType().Name);
                sigue = false;
            }
            if (!sigue) { c.detenida = true; return; }
            c.espera = c.rutina.Current;
            c.cuadro = cuadro;
            if (c.espera is WaitForSeconds w) c.hasta = Time.tiempo + w.segundos;
        }

        static void Corrutinas(bool fija)
        {
            foreach (Coroutine c in corrutinas.ToList())
            {
                if (c.detenida || !c.dueño || !c.dueño.gameObject.activeInHierarchy) { c.detenida = true; corrutinas.Remove(c); continue; }
                // Any other yielded object, a Coroutine or AsyncOperation among them, waits only
                // one frame here, whereas Unity waits until that nested coroutine or operation has
                // finished.
                bool lista = fija ? c.espera is WaitForFixedUpdate
                    : c.espera is WaitForSeconds ? Time.tiempo >= c.hasta - 1e-6 : !(c.espera is WaitForFixedUpdate) && c.cuadro < cuadro;
                if (!lista) continue;
                AvanzarCorrutina(c);
                if (c.detenida) corrutinas.Remove(c);
            }
        }

        internal static void Programar(MonoBehaviour m, string metodo, float tiempo) => invocaciones.Add((m, metodo, Time.tiempo + tiempo));
        internal static void Cancelar(MonoBehaviour m, string metodo) => invocaciones.RemoveAll(i => i.dueño == m && i.metodo == metodo);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour dueño;
        internal IEnumerator rutina;
        internal object espera;
        internal double hasta;
        internal int cuadro;
        internal bool detenida;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float segundos) { this.segundos = segundos; }
    }

    public sealed class WaitForFixedUpdate { }

    public class AsyncOperation { }

    public static class Time
    {
        /// <summary>
        /// Time moves only with Paso, at 0.02 s a frame, so 50 frames read as 1 s, and never with
        /// the real clock as in Unity.
        /// </summary>
        internal static double tiempo => Motor.cuadro * (double)Motor.paso;
        public static float time => (float)tiempo;
        /// <summary>
        /// Always 0.02 s, Unity's default fixed step, whereas Unity's Update gets the measured
        /// length of each frame.
        /// </summary>
        public static float deltaTime => Motor.paso;
    }
}
