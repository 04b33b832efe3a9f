/*
 * On the first destruir call the body is released to fall under gravity, the final door's
 * trabas_desbloqueadas count rises by one, and the object is hidden three seconds later; esta_roto
 * makes later calls do nothing.
 */
using UnityEngine;

public class Gancho : MonoBehaviour
{
    private Rigidbody body;
    private bool esta_roto;

    private void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    public void destruir()
    {
        if (esta_roto)
            return;

        body.isKinematic = false;
        body.useGravity = true;
        esta_roto = true;
        PuertaFinal.puertaFinal.trabas_desbloqueadas++;

        Invoke("desactivar", 3f);
    }

    private void desactivar()
    {
        gameObject.SetActive(false);
    }

}
