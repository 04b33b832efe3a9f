/*
 * A door that opens or closes on each action. While open, its box collider is a trigger so bodies
 * pass through. Closing only plays the animation and leaves the collider a trigger. The collider
 * turns solid again when the player leaves the trigger, or when desactivar_trigger runs while the
 * player is not inside.
 */
using UnityEngine;

public class Puerta : Elemento
{
    Animator animator;
    BoxCollider box_collider;
    [HideInInspector]
    public bool esta_abierta;
    public bool dentro;
    bool colisionando_con_jugador;

    public bool iniciarPsicopata;
    Psicopata psicopata;

    public enum Estado
    {
        Abierta,
        Cerrada,
    }
    /// <summary>
    /// Inspector-set starting state; Start copies it into esta_abierta and the collider.
    /// </summary>
    public Estado estado = Estado.Cerrada;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponentInParent<Animator>();
        box_collider = GetComponent<BoxCollider>();
        psicopata = FindObjectOfType<Psicopata>();
    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar, true);

        if(estado == Estado.Abierta)
        {
            esta_abierta = true;
            box_collider.isTrigger = true;
        }
        else
        {
            esta_abierta = false;
            box_collider.isTrigger = false;
        }
    }

    public override void accion_general()
    {
        if (!esta_abierta)
        {
            abrir();
        }
        else
        {
            cerrar();
        }
    }

    void abrir()
    {
        // When the flag is set, the Psicopata is woken on every opening, not only the first.
        if (iniciarPsicopata)
        {
            psicopata.despertar();
        }
        animator.SetInteger("Estado", 1);
        box_collider.isTrigger = true;
        esta_abierta = true;
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_puerta[Random.Range(0, Sonidos.sonidos.abrir_puerta.Length)], transform.position, 0.5f);
    }

    void cerrar()
    {
        animator.SetInteger("Estado", 0);
        esta_abierta = false;
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.cerrar_puerta, transform.position, 0.5f);
    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            // Set on every physics step while the player overlaps; OnTriggerExit clears it.
            colisionando_con_jugador = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            colisionando_con_jugador = false;
            if(!esta_abierta) box_collider.isTrigger = false;
        }
    }

    public void desactivar_trigger()
    {
        if (!colisionando_con_jugador) box_collider.isTrigger = false;
    }
}
