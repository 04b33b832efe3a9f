/*
 * A bone that offers the Agarrar action only while psicopata.desmayado is true and its tipo is
 * Agarrable; otherwise, each frame, it offers no action and lets go of itself if it is the bone
 * being held. Holding is tracked through Cartera's hueso_en_mano together with the
 * drag_rigidbody.arrastrar flag on the Psicopata, and the Agarrar hand model is shown while held.
 * aplicar_fuerza switches the Psicopata to ragdoll and throws the bone.
 */
using UnityEngine;

public class Hueso : Elemento
{
    public enum Tipo { Agarrable, No_Agarrable }

    public Tipo tipo;
    private Psicopata psicopata;
    private Rigidbody rb;
    private Collider cl;
    private Vector3 rotacion;

    protected override void Awake()
    {
        base.Awake();

        psicopata = FindObjectOfType<Psicopata>();
        rb = GetComponent<Rigidbody>();
        cl = GetComponent<Collider>();
    }

    protected override void Start()
    {
        base.Start();

        // Recorded after base Start so that ragdoll(false) can put the bone back to this local
        // rotation.
        rotacion = transform.localEulerAngles;
    }

    private void Update()
    {
        if (psicopata.desmayado && tipo == Tipo.Agarrable)
            asignar_accion(Accion.Agarrar, true);
        else
        {
            asignar_accion(Accion.SinAccion, false);
            accion_secundaria(true);
        }
    }

    public void ragdoll(bool estado)
    {
        rb.isKinematic = !estado;
        rb.useGravity = estado;

        if (!estado)
            transform.localEulerAngles = rotacion;
    }

    public override void accion_general()
    {
        // Whatever Cartera already holds is dropped through its own accion_secundaria before this
        // bone is taken.
        if (Cartera.cartera.contiene_algo())
            Cartera.cartera.obtener_contenido().accion_secundaria(false);

        agarrarse();
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        if (Cartera.cartera.hueso_en_mano != null && Cartera.cartera.hueso_en_mano == this)
            soltarse();
    }

    private void agarrarse()
    {
        Cartera.cartera.hueso_en_mano = this;
        psicopata.drag_rigidbody.arrastrar = true;
        ObjetosEnMano.activar_elemento(ObjetosEnMano.agarrar, "E_Agarrar");
    }

    private void soltarse()
    {
        Cartera.cartera.hueso_en_mano = null;
        psicopata.drag_rigidbody.arrastrar = false;
        ObjetosEnMano.vaciar_manos();
    }

    public void aplicar_fuerza(Vector3 direccion)
    {
        psicopata.ragdoll(true);
        // Velocity is 1.7 times direccion, e.g. (0, 0, 2) gives (0, 0, 3.4).
        rb.velocity = direccion * 1.7f;
    }
}
