/*
 * A trigger that collapses a floor when the object tagged Jugador enters. It disables the floor
 * collider, marks the player as airborne, sends a noise at caida_lugar to the Psicopata, hides the
 * ceiling piece and plays a sound. The floor collider comes back three seconds later.
 */
using UnityEngine;

public class Caida : MonoBehaviour {

    public MeshCollider suelo;
    Psicopata psicopata;
    Jugador jugador;
    public GameObject trozo_techo;
    public Transform caida_lugar;
    bool ya_roto;
    VistaPsicopata vista_psicopata;

    public Animator trozos_suelo;

    void Awake () {

        psicopata = FindObjectOfType<Psicopata>();
        jugador = FindObjectOfType<Jugador>();
        vista_psicopata = FindObjectOfType<VistaPsicopata>();

    }

    void OnTriggerEnter (Collider other) {

        if (other.gameObject.CompareTag("Jugador")) {

            romper_suelo();

        }
    }

    void romper_suelo () {

        // Only the Caer animation is limited to the first entry; later entries repeat every other
        // step, including the noise and another 3 s re-enable.
        if (!ya_roto) {

            trozos_suelo.Play("Caer");


        }

        ya_roto = true;
        suelo.enabled = false;
        jugador.asignar_en_el_aire(true);
        psicopata.nuevo_ruido(caida_lugar, false);
        trozo_techo.SetActive(false);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.suelo_derrumbe, transform.position, 0.7f);

        Invoke("reactivar_suelo", 3f);

    }

    void reactivar_suelo () {
        suelo.enabled = true;
    }


}
