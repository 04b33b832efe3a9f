/*
 * The blue padlock lock. While the blue key is in the wallet and the lock is still closed, its
 * action is Agarrar. Acting frees both the padlock and this body to fall, counts one unlocked lock
 * in PuertaFinal and deactivates the object three seconds later.
 */
using UnityEngine;

public class TrabaLlaveAzul : Elemento
{
    public Rigidbody candado;

    Rigidbody rb;
    bool abierto;

    protected override void Awake()
    {
        base.Awake();
        rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (Cartera.cartera.contiene<LlaveAzul>() && !abierto)
        {
            asignar_accion(Accion.Agarrar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        if (!abierto)
        {
            candado.isKinematic = false;
            candado.useGravity = true;
            rb.isKinematic = false;
            rb.useGravity = true;
            abierto = true;
            AudioSource.PlayClipAtPoint(Sonidos.sonidos.desbloquear_candado, transform.position, 0.35f);
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
            Invoke("desactivar", 3f);
        }
    }

    void desactivar()
    {
        gameObject.SetActive(false);
    }

}
