/*
 * Acts as the psicopata's vision trigger. While the player stays inside and the psicopata is not
 * attacking, a raycast tests line of sight: seeing the player starts the chase and sets Agitacion
 * active, and being within 2 units triggers an attack. Once the player has been seen, en_zona
 * keeps the chase going out of sight until the player exits, which resets the colliders and
 * agitation. hacer_ojos_ciegos cancels both chasing and attacking. ajustar_escala_de_vision widens
 * or narrows the volume's x scale.
 */
using UnityEngine;

public class VistaPsicopata : MonoBehaviour
{
    private Psicopata psicopata;
    private Jugador jugador;
    [HideInInspector] public MeshCollider mesh_collider;
    [HideInInspector] public CapsuleCollider capsule_collider;
    [HideInInspector] public bool en_zona;
    [HideInInspector] public bool hacer_ojos_ciegos;
    private Agitacion agitacion;
    /// <summary>
    /// These are the local x scales of the widened (1.35) and narrowed (0.6) vision volume; y and z
    /// are kept as they are.
    /// </summary>
    private float escala_x_inicial = 1.35f;
    private float escala_x_final = 0.6f;

    void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        jugador = FindObjectOfType<Jugador>();
        mesh_collider = GetComponent<MeshCollider>();
        capsule_collider = GetComponent<CapsuleCollider>();
        agitacion = FindObjectOfType<Agitacion>();
    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador") && !psicopata.atacando)
        {
            perseguir_al_jugador();
            atacar_si_esta_cerca();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            en_zona = false;
            mesh_collider.enabled = true;
            capsule_collider.enabled = false;
            agitacion.activada = false;
        }
    }

    private void perseguir()
    {
        // Targets the player's pursuit position rather than their transform, then switches the
        // psicopata to its chase state.
        psicopata.actualizar_destino(jugador.posicion_para_la_persecucion(), Psicopata.PersiguiendoA.Jugador);
        psicopata.activar_estado(psicopata.EstadoPersecucion);
        agitacion.activada = true;
    }

    private void atacar_si_esta_cerca()
    {
        // The attack check runs whether or not the player is in sight; only distance and blind
        // mode decide it.
        if(Vector3.Distance(psicopata.transform.position, jugador.transform.position) < 2f && !hacer_ojos_ciegos)
        {
            psicopata.atacar();
        }
    }

    private void perseguir_al_jugador()
    {
        // Ghost mode skips the chase update, but the attack check in OnTriggerStay still runs.
        if(EstadoJuego.estadoJuego.modoFantasma)
        {
            return;
        }
        if (lo_ve())
        {
            // Blind mode while the player is seen clears en_zona and agitation, yet the collider
            // swap below still happens.
            if(hacer_ojos_ciegos)
            {
                en_zona = false;
                agitacion.activada = false;
            }
            else
            {
                perseguir();
                en_zona = true;
            }

            // Once the player is seen, the capsule collider takes over from the mesh collider
            // until OnTriggerExit swaps them back.
            mesh_collider.enabled = false;
            capsule_collider.enabled = true;
        }
        else if (en_zona)
        {
            if(hacer_ojos_ciegos)
            {
                en_zona = false;
                agitacion.activada = false;
            }
            else
            {
                perseguir();
            }
        }
    }

    public bool lo_ve()
    {
        RaycastHit hit = psicopata.raycast_hit(jugador.transform.position, LayerMask.GetMask("Estatico", "EstaticoLigeroAlSonido", "Jugador",
                                                                                                "Elemento", "ElementoConColision", "PisoAgente",
                                                                                                "Techo"));
        // The ray must hit something tagged Jugador; a wall on one of the listed layers in between
        // means the player is not seen.
        return hit.collider && hit.transform.gameObject.CompareTag("Jugador");
    }

    public void ajustar_escala_de_vision(bool agrandar)
    {
        if(agrandar)
        {
            transform.localScale = new Vector3(escala_x_inicial, transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(escala_x_final, transform.localScale.y, transform.localScale.z);
        }
    }
}
