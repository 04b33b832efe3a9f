/*
 * Base behaviour for items the player can carry and throw. Picking one up hides it and records it
 * as Cartera's held object. Releasing it reactivates it at the camera and launches it with
 * physics, and its first landing on floor or stairs plays a drop sound and reports a noise to the
 * Psicopata. Items resting in water drift to the water's height and then freeze their Rigidbody.
 */
using UnityEngine;

public class Objeto : Elemento
{
    protected Psicopata psicopata;
    Rigidbody rb;
    Camara camara;

    bool arrojado;
    protected bool liviano;

    public SonidoAlCaer sonidoAlCaer;
    public enum SonidoAlCaer
    {
        Solido,
        Vidrio,
    }

    protected override void Awake()
    {
        base.Awake();
        psicopata = FindObjectOfType<Psicopata>();
        rb = GetComponent<Rigidbody>();
        camara = FindObjectOfType<Camara>();
        asignar_accion(Accion.Agarrar, true);
    }

    public override void accion_general()
    {
        // Any item already held is dropped straight down first, so picking up swaps items instead
        // of stacking them.
        if (Cartera.cartera.contiene_algo()) Cartera.cartera.obtener_contenido().accion_secundaria(false);
        agarrar_objeto();
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        // Only the item currently in hand reacts; calls on any other instance do nothing.
        if (Cartera.cartera.contiene_objeto() == false || Cartera.cartera.objeto_en_mano != this) return;

        if (expulsarHaciaAdelante)
        {
            // A throw starts just below the camera and moves forward at speed 5. A plain drop
            // starts lower and falls at speed 1.
            soltar_objeto(new Vector3(0f, -0.1f, 0f), camara.transform.forward, 5f);
        }
        else
        {
            soltar_objeto(new Vector3(0f, -0.3f, 0f), -camara.transform.up, 1f);
        } 
    }

    public void agarrar_objeto()
    {
        arrojado = false;
        Cartera.cartera.objeto_en_mano = this;
        gameObject.SetActive(false);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.agarrar_objeto, transform.position);
    }

    public void soltar_objeto(Vector3 desfaseDeLaCamara, Vector3 direccion, float fuerza)
    {
        Cartera.cartera.objeto_en_mano = null;
        ObjetosEnMano.vaciar_manos();
        gameObject.SetActive(true);
        transform.position = camara.transform.position + desfaseDeLaCamara;
        rb.isKinematic = false;
        rb.useGravity = true;
        rb.velocity = direccion * fuerza;
        // The integer Random.Range gives each axis a spin from -3 to 2.
        rb.angularVelocity = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3));
        arrojado = true;
    }

    void OnCollisionEnter(Collision coll)
    {
        if(arrojado) colision(coll);
    }

    void colision(Collision coll)
    {
        // Returns when the hit is neither floor nor stairs, or whenever the item is liviano.
        if(coll.gameObject.tag != "Piso" && coll.gameObject.tag != "Escalera" || liviano)
        {
            return;
        }

        psicopata.nuevo_ruido(transform, false);
        // Clearing the flag means only the first landing after a release makes noise.
        arrojado = false;

        switch (sonidoAlCaer)
        {
            case SonidoAlCaer.Solido:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.caida_objeto[Random.Range(0, Sonidos.sonidos.caida_objeto.Length)], transform.position, 0.75f);
                break;
            case SonidoAlCaer.Vidrio:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.caida_botella, transform.position, 0.225f);
                break;
        }
    }

    void dormir_rigidbody()
    {
        // Skips freezing if the item was picked up during the delay.
        if (Cartera.cartera.objeto_en_mano == this) return;
        rb.isKinematic = true;
        rb.useGravity = false;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Agua"))
        {
            if (!rb.isKinematic)
            {
                Invoke("dormir_rigidbody", 0.5f);
            }
            // Lerp with Time.deltaTime closes a fraction of the height gap each frame, easing the
            // item toward the water object's y.
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, other.transform.position.y, Time.deltaTime), transform.position.z);
        }
    }
}
