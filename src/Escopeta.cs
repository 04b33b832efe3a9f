/*
 * Shotgun that can be picked up once the cuadro breaks and fires one hitscan shot per loaded
 * shell. Cartucho loads it through asignar_cartucho. disparar casts a ray up to 100 units on the
 * Hueso, Elemento and RealTimeLight layers and reacts to the tag of what it hits. Each shot plays
 * the blast through the camera's AudioSource, shows the D_Escopeta hand state and unloads the
 * weapon.
 */
using UnityEngine;

public class Escopeta : Arma
{
    public Cuadro cuadro;
    private Camara camara;
    private Jugador jugador;
    private AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();
        camara = FindObjectOfType<Camara>();
        jugador = FindObjectOfType<Jugador>();
        audioSource = FindObjectOfType<Camara>().GetComponent<AudioSource>();
    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar, true);
    }

    public override void accion_general()
    {
        if (cuadro.ya_esta_roto)
        {
            base.accion_general();
            ObjetosEnMano.activar_elemento(ObjetosEnMano.escopeta, "E_Escopeta");
            Cartera.cartera.arma_en_mano = this;
        }
    }


    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
        Cartera.cartera.arma_en_mano = null;
    }

    public override void disparar()
    {
        if (!cargada) return;
        // The ray starts at the camera, not the gun, so shots land where the player is looking.
        Physics.Raycast(camara.transform.position, camara.transform.forward, out RaycastHit informacion, 100, LayerMask.GetMask("Hueso", "Elemento", "RealTimeLight"));
        // A miss or a dead player still plays the sound and spends the shell; only the hit effects
        // are skipped.
        if (informacion.collider && !jugador.muerto)
        {
            if (informacion.transform.gameObject.CompareTag("Hueso"))
            {
                psicopata.ragdoll(true);
                informacion.transform.GetComponent<DispararRigidbody>().disparar(camara.transform.position, camara.transform.forward, 1.5f, informacion.point);
                FindObjectOfType<AvisoPsicopataDespierte>().Activar();
            }
            else if (informacion.transform.gameObject.CompareTag("Gancho")) informacion.transform.GetComponent<Gancho>().destruir();
            else if (informacion.transform.gameObject.CompareTag("CamaraDeVigilancia"))
                informacion.transform.GetComponent<CamaraDeVigilancia>().romper();
        }

        audioSource.clip = Sonidos.sonidos.escopeta_disparo;
        audioSource.volume = 0.4f;
        audioSource.Play();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.escopeta, "D_Escopeta");
        cargada = false;
    }

    public void asignar_cartucho()
    {
        cargada = true;
    }
}
