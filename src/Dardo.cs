/*
 * Dart that loads into the blowpipe and reacts to collisions only while in flight. Picking it up
 * is offered only while an unloaded Bambu is in hand, and grabbing hands the dart to its bambu
 * reference. dardo_disparado gates collision handling.
 */
using UnityEngine;

public class Dardo : Objeto
{
    public Bambu bambu;
    private Rigidbody rigidbody;
    private BoxCollider box_collider;
    [HideInInspector] public bool dardo_disparado;

    protected override void Awake()
    {
        base.Awake();
        rigidbody = GetComponent<Rigidbody>();
        box_collider = GetComponent<BoxCollider>();
    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar, true);
    }

    public override void accion_general()
    {
        if (Cartera.cartera.contiene_arma() && Cartera.cartera.arma_en_mano is Bambu && !Cartera.cartera.arma_en_mano.cargada)
            agarrar_dardo();
    }

    private void Update()
    {
        if (Cartera.cartera.contiene_arma() && Cartera.cartera.arma_en_mano is Bambu && !Cartera.cartera.arma_en_mano.cargada)
            asignar_accion(Accion.Agarrar, true);
        else asignar_accion(Accion.SinAccion, true);
    }

    private void agarrar_dardo()
    {
        bambu.asignar_dardo(this);
        // Cleared here and set again by Bambu.disparar, so a loaded or resting dart ignores
        // contacts.
        dardo_disparado = false;
        gameObject.SetActive(false);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.agarrar_objeto, transform.position, 1);
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (!dardo_disparado) return;
        dardo_colisiono(coll);
    }

    private void dardo_colisiono(Collision coll)
    {
        if (coll.gameObject.CompareTag("Hueso"))
        {
            Hueso h = coll.gameObject.GetComponent<Hueso>();
            h.aplicar_fuerza(transform.forward);
            // On a bone hit the dart sticks: physics is switched off and it is parented to the
            // bone so it moves with it.
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
            box_collider.isTrigger = true;
            transform.parent = coll.gameObject.transform;
            FindObjectOfType<AvisoPsicopataDespierte>().Activar();
            AudioSource.PlayClipAtPoint(Sonidos.sonidos.cortar, transform.position, 0.3f);
        }
        else rigidbody.velocity *= 0.2f;
    }
}
