/*
 * While the surveillance camera is unbroken, a player entering reports a noise to the psicopata
 * and triggers a camera beep.
 */
using UnityEngine;

public class ZonaPeligrosa : MonoBehaviour
{
    private Psicopata psicopata;
    private CamaraDeVigilancia camara;
    private float ultimaReproduccion;

    void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        camara = FindObjectOfType<CamaraDeVigilancia>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador") && !camara.rota)
        {
            psicopata.nuevo_ruido(other.transform, false);
            // The beep plays only if more than 0.5 s have passed since the last entry; every entry
            // resets that time.
            if(Time.time - ultimaReproduccion > 0.5f)
            {
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.camara_beep_beep, camara.transform.position, 0.15f);
            }

            ultimaReproduccion = Time.time;
        }
    }
}
