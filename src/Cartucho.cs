/*
 * Shotgun shell that is grabbed only while an unloaded Escopeta is in hand. Grabbing plays the
 * reload sound, loads the first Escopeta found and hides the shell.
 */
using UnityEngine;

public class Cartucho : Objeto
{
    private Escopeta escopeta;
    private Rigidbody body;
    private BoxCollider box_collider;

    protected override void Awake()
    {
        base.Awake();
        escopeta = FindObjectOfType<Escopeta>();
        body = GetComponent<Rigidbody>();
        box_collider = GetComponent<BoxCollider>();
    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar, true);
    }

    public override void accion_general()
    {
        if (Cartera.cartera.contiene_arma() && Cartera.cartera.arma_en_mano is Escopeta && !Cartera.cartera.arma_en_mano.cargada) agarrar_cartucho();
    }

    private void agarrar_cartucho()
    {
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.escopeta_recarga, transform.position, 0.5f);
        escopeta.asignar_cartucho();
        // Deactivating the shell removes it from the scene so it cannot be grabbed twice.
        gameObject.SetActive(false);
    }
}
