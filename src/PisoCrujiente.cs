/*
 * Floor trigger that, when an object tagged "Jugador" enters and the game state lets floors creak,
 * sends the Psicopata to this spot and plays a random creak clip at the player's chase position.
 */
using UnityEngine;

public class PisoCrujiente : MonoBehaviour
{
    private Psicopata psicopata;
    private Jugador jugador;

    private void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        jugador = FindObjectOfType<Jugador>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            crujir();
        }
    }

    private void crujir()
    {
        if (!EstadoJuego.estadoJuego.pisosCrujen)
        {
            return;
        }
         
        // Unforced, so a creak within stopping distance of the current destination does not
        // redirect the pursuer.
        psicopata.nuevo_ruido(transform, false);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.piso_cruje[Random.Range(0, Sonidos.sonidos.piso_cruje.Length)], jugador.posicion_para_la_persecucion(), 0.4f);
    }
}
