/*
 * Drops when an object tagged Jugador enters its trigger: it becomes a dynamic body with gravity,
 * moves to the Fantasma layer and sets caido. Its first collision after that reports a noise to
 * the Psicopata and plays a random fall clip at 0.75 volume.
 */
using UnityEngine;

public class Inestable : MonoBehaviour
{
    private Psicopata psicopata;
    private Rigidbody rb;
    private bool en_el_aire;

    [HideInInspector]
    public bool caido;

    private void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        rb = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
            caer();
    }

    private void OnCollisionEnter(Collision coll)
    {
        // en_el_aire is cleared here, so only the first impact after falling makes noise.
        if (en_el_aire)
        {
            psicopata.nuevo_ruido(transform, false);
            en_el_aire = false;
            AudioSource.PlayClipAtPoint(Sonidos.sonidos.caida_objeto[Random.Range(0, Sonidos.sonidos.caida_objeto.Length)], transform.position, 0.75f);
        }
    }

    private void caer()
    {
        rb.isKinematic = false;
        rb.useGravity = true;
        en_el_aire = true;
        gameObject.layer = LayerMask.NameToLayer("Fantasma");
        caido = true;
    }
}
