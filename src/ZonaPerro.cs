/*
 * Enables the parent AudioSource while a Jugador-tagged object is inside this trigger and disables
 * it on exit.
 */
using UnityEngine;

public class ZonaPerro : MonoBehaviour
{
    private AudioSource audioSource;

    void Awake()
    {
        // GetComponentInParent also checks this object itself first.
        audioSource = GetComponentInParent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            audioSource.enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            audioSource.enabled = false;
        }
    }
}
