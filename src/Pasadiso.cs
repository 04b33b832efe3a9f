/*
 * A passage the player crosses between two points. Update offers the grab action within 2 units of
 * the player. accion_general sends the player to whichever point is farther from them. If the
 * Psicopata is chasing, it is forced toward the point being left. A short camera animation and a
 * sound play during the crossing.
 */
using UnityEngine;

public class Pasadiso : Elemento
{
    private Jugador jugador;
    private Psicopata psicopata;
    public GameObject camara;
    public Transform punto_1;
    public Transform punto_2;

    private Animator animator_camara;
    [HideInInspector] public bool con_electricidad;

    private AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();
        jugador = FindObjectOfType<Jugador>();
        animator_camara = camara.GetComponent<Animator>();
        psicopata = FindObjectOfType<Psicopata>();
        audioSource = FindObjectOfType<Camara>().GetComponent<AudioSource>();
    }

    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
        // Runs every frame, so the offered action follows the player's distance continuously, with
        // 2 units as the cutoff.
        if (Vector3.Distance(jugador.transform.position, transform.position) > 2f)
        {
            asignar_accion(Accion.SinAccion, true);
        }
        else
        {
            asignar_accion(Accion.Agarrar, true);
        }
    }

    public override void accion_general()
    {
        // True when the player is no farther from punto_1 than from punto_2, ties included. For
        // example, distances of 1 and 4 send the player to punto_2.
        bool llendoAlPrimero = Vector3.Distance(jugador.transform.position, punto_1.position) <= Vector3.Distance(jugador.transform.position, punto_2.position);

        if (psicopata.persiguiendo)
        {
            // The noise is forced so the pursuer heads to the entrance the player used even if its
            // destination is already near there.
            psicopata.nuevo_ruido(llendoAlPrimero ? punto_1 : punto_2,true);
        }

        jugador.lerp(llendoAlPrimero ? punto_2 : punto_1 , 3f);

        animator_camara.enabled = true;
        animator_camara.Rebind();
        animator_camara.Play("Pasar");
        // The camera animator runs only during the crossing; after 1.5 seconds desactivar rebinds
        // it and disables it again.
        Invoke("desactivar", 1.5f);

        audioSource.clip = Sonidos.sonidos.atravesar_agujero;
        audioSource.volume = 0.2f;
        audioSource.loop = false;
        audioSource.Play();
    }

    private void desactivar()
    {
        animator_camara.Rebind();
        animator_camara.enabled = false;
    }

    private void electrocutar()
    {
        jugador.electrocutar();
    }
}
