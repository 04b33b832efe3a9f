// Stand-in for Unity's physics, plain: a collider is a box at its object (BoxCollider center/size,
// others a unit box), scaled and turned with the object and taken as the axis-aligned box around
// it, as Unity's bounds; rays, trigger and collision messages, rigid bodies that move by their
// velocity and stop on their first collision, and the spring joint's pull. Fisica.Paso is the
// fixed step; it also walks the navigation agents.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 centro => Vector3.zero;
        internal virtual Vector3 tamaño => Vector3.one;
        internal bool activo => enabled && !destruido && gameObject.activeInHierarchy;

        public Bounds bounds => new Bounds { min = caja.min, max = caja.max };

        internal (Vector3 min, Vector3 max) caja
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Quaternion r = transform.rotation;
                Vector3 c = transform.position + r * Vector3.Scale(s, centro);
                Vector3 m = Vector3.Scale(s, tamaño) / 2;
                // The box turns with its object; the axis-aligned box around it, as Unity's bounds.
                Vector3 e = Abs(r * new Vector3(m.x, 0, 0)) + Abs(r * new Vector3(0, m.y, 0)) + Abs(r * new Vector3(0, 0, m.z));
                return (c - e, c + e);
            }
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 centro => center;
        internal override Vector3 tamaño => size;
    }

    public class MeshCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        bool cinematico;
        bool gravedad = true;
        Vector3 velocidad;
        /// <summary>Resting: it does not move until something sets it going.</summary>
        internal bool quieto = true;
        internal readonly HashSet<Collider> contactos = new HashSet<Collider>();

        public bool isKinematic { get => cinematico; set { if (cinematico && !value) quieto = false; cinematico = value; } }
        public bool useGravity { get => gravedad; set { if (value) quieto = false; gravedad = value; } }
        public Vector3 velocity { get => velocidad; set { velocidad = value; quieto = false; } }
        /// <summary>
        /// The value is only stored: nothing here turns a body by it, whereas Unity rotates the
        /// body at this rate each step.
        /// </summary>
        public Vector3 angularVelocity;
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
        public bool autoConfigureConnectedAnchor = true;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        static readonly Dictionary<string, int> capas = new Dictionary<string, int> { ["Default"] = 0, ["Ignore Raycast"] = 2 };

        /// <summary>Each new layer name gets a number of its own.</summary>
        public static int NameToLayer(string nombre)
        {
            lock (capas)
            {
                // An unknown name gets a new number here, 6 plus the names held so far, so the
                // first new name is 8 and the next 9, whereas Unity returns -1 for a layer name
                // the project does not define.
                if (!capas.TryGetValue(nombre, out int c)) capas[nombre] = c = 6 + capas.Count;
                return c;
            }
        }
        public static int GetMask(params string[] nombres) => nombres.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public static class Physics
    {
        const int todas = ~(1 << 2);

        public static bool Raycast(Vector3 origen, Vector3 direccion, float distancia) => Raycast(origen, direccion, out _, distancia, todas);
        public static bool Raycast(Vector3 origen, Vector3 direccion, out RaycastHit hit, float distancia, int mascara)
        {
            hit = default;
            Vector3 d = direccion.normalized;
            float mejor = distancia;
            foreach (Collider c in Fisica.Colliders())
            {
                if ((mascara & 1 << c.gameObject.layer) == 0) continue;
                float? t = Entrada(c.caja, origen, d);
                if (t.HasValue && t.Value <= mejor)
                {
                    mejor = t.Value;
                    hit = new RaycastHit { collider = c, point = origen + d * t.Value };
                }
            }
            return hit.collider != null;
        }

        public static bool Linecast(Vector3 inicio, Vector3 fin, int mascara) => Linecast(inicio, fin, out _, mascara);
        public static bool Linecast(Vector3 inicio, Vector3 fin, out RaycastHit hit, int mascara) =>
            Raycast(inicio, fin - inicio, out hit, Vector3.Distance(inicio, fin), mascara);

        /// <summary>Distance at which the ray enters the box; none when it misses or starts inside.</summary>
        static float? Entrada((Vector3 min, Vector3 max) b, Vector3 o, Vector3 d)
        {
            float entra = float.NegativeInfinity, sale = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, mn = { b.min.x, b.min.y, b.min.z }, mx = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f)
                {
                    if (oo[i] < mn[i] || oo[i] > mx[i]) return null;
                    continue;
                }
                float t1 = (mn[i] - oo[i]) / dd[i], t2 = (mx[i] - oo[i]) / dd[i];
                entra = Math.Max(entra, Math.Min(t1, t2));
                sale = Math.Min(sale, Math.Max(t1, t2));
            }
            if (entra > sale || entra < 0) return null;
            return entra;
        }
    }

    internal static class Fisica
    {
        internal static readonly HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();
        static readonly Vector3 gravedad = new Vector3(0, -9.81f, 0);

        internal static List<Collider> Colliders() => Motor.Buscar<Collider>().Where(c => c.enabled).ToList();

        static bool Solapan((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        static void Enviar(GameObject g, string mensaje, object valor)
        {
            foreach (MonoBehaviour m in g.componentes.OfType<MonoBehaviour>().ToList()) Motor.Llamar(m, mensaje, valor);
        }

        internal static void Paso()
        {
            float dt = Motor.paso;
            foreach (NavMeshAgent a in Motor.Buscar<NavMeshAgent>().ToList()) a.Mover(dt);
            foreach (SpringJoint j in Motor.Buscar<SpringJoint>().ToList())
                if (j.connectedBody && !j.connectedBody.isKinematic)
                    j.connectedBody.velocity = (j.transform.position - j.connectedBody.transform.position) / 0.1f;
            foreach (Rigidbody r in Motor.Buscar<Rigidbody>().ToList())
                if (!r.isKinematic && !r.quieto && !r.destruido) Mover(r, dt);
            Disparadores();
        }

        /// <summary>
        /// Moves a body by its velocity; a new solid contact sends OnCollisionEnter and stops it. It then
        /// falls on until something below holds it, where it rests.
        /// </summary>
        static void Mover(Rigidbody r, float dt)
        {
            if (r.useGravity) r.velocity += gravedad * dt;
            Collider propio = r.GetComponent<Collider>();
            bool solido = propio != null && propio.activo && !propio.isTrigger;
            Vector3 d = r.velocity * dt;
            int pasos = Math.Max(1, (int)Math.Ceiling(d.magnitude / 0.05f));
            for (int i = 0; i < pasos; i++)
            {
                Vector3 antes = r.transform.position;
                r.transform.position = antes + d / pasos;
                if (!solido) continue;
                var caja = propio.caja;
                Transform raiz = r.transform.root;
                List<Collider> toca = Colliders().Where(c => !c.isTrigger && c.transform.root != raiz && Solapan(caja, c.caja)).ToList();
                List<Collider> nuevos = toca.Where(c => !r.contactos.Contains(c)).ToList();
                r.contactos.Clear();
                r.contactos.UnionWith(toca);
                foreach (Collider c in nuevos)
                {
                    Enviar(r.gameObject, "OnCollisionEnter", new Collision { collider = c });
                    Enviar(c.gameObject, "OnCollisionEnter", new Collision { collider = propio });
                }
                if (!r || r.isKinematic) return;
                if (nuevos.Count > 0) r.velocity = d = Vector3.zero;
                float centro = r.transform.position.y;
                if (!toca.Any(c => c.caja.max.y <= centro)) continue;
                // Held by something below: it is not pulled through it, and it rests once still.
                if (d.y < 0) r.transform.position = new Vector3(r.transform.position.x, antes.y, r.transform.position.z);
                r.velocity = new Vector3(r.velocity.x, 0, r.velocity.z);
                d.y = 0;
                if (r.velocity.magnitude < 1e-3f) { r.quieto = true; return; }
            }
        }

        static void Disparadores()
        {
            List<Collider> cs = Colliders();
            var cajas = cs.Select(c => c.caja).ToList();
            var ahora = new HashSet<(Collider, Collider)>();
            // Any overlapping pair that includes a trigger counts here, with or without a
            // Rigidbody, whereas Unity sends trigger messages only when at least one of the two
            // objects has a Rigidbody.
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if ((cs[i].isTrigger || cs[j].isTrigger) && cs[i].gameObject != cs[j].gameObject && Solapan(cajas[i], cajas[j]))
                        ahora.Add((cs[i], cs[j]));
            foreach (var (a, b) in ahora)
            {
                string m = contactos.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                if (a.activo && b.activo) Enviar(a.gameObject, m, b);
                if (a.activo && b.activo) Enviar(b.gameObject, m, a);
            }
            foreach (var (a, b) in contactos.Where(p => !ahora.Contains(p)).ToList())
                if (a.activo && b.activo)
                {
                    Enviar(a.gameObject, "OnTriggerExit", b);
                    Enviar(b.gameObject, "OnTriggerExit", a);
                }
            contactos.Clear();
            contactos.UnionWith(ahora);
        }
    }
}
