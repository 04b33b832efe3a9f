// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform), with Unity's null rules; Motor runs them as Unity would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destruido;
        string nombre;

        /// <summary>Unity's instance ID. The objects JSON has written are kept by it, so it finds them
        /// again only in this run, until Motor.Reiniciar.</summary>
        static int ultimoId;
        internal static readonly Dictionary<int, System.WeakReference<Object>> porId = new Dictionary<int, System.WeakReference<Object>>();
        internal readonly int instanceID = ++ultimoId;
        public virtual string name { get => nombre; set => nombre = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destruido;
        public static bool operator ==(Object a, Object b)
        {
            bool va = a, vb = b;
            if (!va || !vb) return !va && !vb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object o) => Motor.Destruir(o);
        public static void DontDestroyOnLoad(Object o)
        {
            // The root of whatever object is passed is kept. Unity honours this only for root
            // GameObjects or components on them, and otherwise logs a warning and keeps nothing.
            GameObject g = o as GameObject ?? (o as Component).gameObject;
            Motor.persistentes.Add(g.transform.root.gameObject);
        }
        public static T FindObjectOfType<T>() where T : Object => Motor.Buscar<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Motor.Buscar<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool activo = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>
        /// With no name the object is called "GameObject", whereas Unity's parameterless
        /// constructor names it "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            componentes.Add(transform);
            Motor.Registrar(this);
        }

        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && !destruido && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool valor)
        {
            if (activo == valor) return;
            activo = valor;
            Motor.Sincronizar(this, true);
        }

        /// <summary>
        /// Any string is compared plainly, whereas Unity reports an error when the tag is not
        /// defined in its tag list.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            componentes.Add(c);
            if (c is Behaviour b) Motor.Sincronizar(b);
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componentes.Where(c => !c.destruido).OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform h in transform.hijos)
            {
                c = h.gameObject.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// Inactive GameObjects on the way up are searched too, whereas Unity's
        /// GetComponentInParent skips inactive ones by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// A method that no component has is skipped silently, whereas Unity's default SendMessage
        /// logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string metodo, object valor = null)
        {
            foreach (MonoBehaviour m in componentes.OfType<MonoBehaviour>().ToList())
                Motor.Llamar(m, metodo, valor == null ? new object[0] : new[] { valor });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        bool habilitado = true;
        internal bool despierto, reportado, iniciado;

        public bool enabled
        {
            get => habilitado;
            set
            {
                if (habilitado == value) return;
                habilitado = value;
                Motor.Sincronizar(this);
            }
        }
        public bool isActiveAndEnabled => habilitado && !destruido && gameObject.activeInHierarchy;

        internal virtual void AlHabilitar() { }
        internal virtual void AlDeshabilitar() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator rutina) => Motor.IniciarCorrutina(this, rutina);
        public void StopCoroutine(Coroutine c) { if (c != null) c.detenida = true; }
        public void Invoke(string metodo, float tiempo) => Motor.Programar(this, metodo, tiempo);
        public void CancelInvoke(string metodo) => Motor.Cancelar(this, metodo);
    }

    public class Transform : Component
    {
        Transform padre;
        internal readonly List<Transform> hijos = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => padre;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                padre?.hijos.Remove(this);
                padre = value;
                padre?.hijos.Add(this);
                position = p;
                rotation = r;
                Motor.Sincronizar(gameObject, true);
            }
        }
        public Transform root => padre == null ? this : padre.root;
        public int childCount => hijos.Count;
        public Transform GetChild(int i) => hijos[i];

        public Vector3 lossyScale => padre == null ? localScale : Vector3.Scale(padre.lossyScale, localScale);
        public Vector3 position
        {
            get => padre == null ? localPosition : padre.rotation * Vector3.Scale(padre.lossyScale, localPosition) + padre.position;
            set
            {
                if (padre == null) { localPosition = value; return; }
                Vector3 l = Quaternion.Inverse(padre.rotation) * (value - padre.position), s = padre.lossyScale;
                localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get => padre == null ? localRotation : padre.rotation * localRotation;
            set => localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Transform objetivo) => LookAt(objetivo.position);
        public void LookAt(Vector3 punto)
        {
            if (punto != position) rotation = Quaternion.LookRotation(punto - position);
        }
    }
}
