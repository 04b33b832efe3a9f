/*
 * Blowpipe weapon that can be picked up only after the espejo breaks. It holds at most one Dardo
 * and fires it as a physics projectile. Dardo loads it through asignar_dardo; disparar unparents
 * the dart, launches it along the weapon's forward axis and clears the loaded state.
 */
using UnityEngine;

public class Bambu : Arma
{
    private Dardo dardo;
    public Espejo espejo;
    [HideInInspector] public float tiempoActualEnElUltimoDisparo;
    public float fuerza = 20;

    public override void accion_general()
    {
        if (espejo.ya_esta_roto)
        {
            base.accion_general();
            ObjetosEnMano.activar_elemento(ObjetosEnMano.bambu, "E_Bambu");
            Cartera.cartera.arma_en_mano = ObjetosEnMano.bambu.GetComponent<Bambu>();
        }
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
        Cartera.cartera.arma_en_mano = null;
    }

    private void Update()
    {
        // The offered action is recomputed every frame from the espejo state, so no pick-up is
        // offered before it breaks.
        if (espejo.ya_esta_roto) asignar_accion(Accion.Agarrar, true);
        else asignar_accion(Accion.SinAccion, true);
    }

    public override void disparar()
    {
        if (!cargada) return;

        // Puts the dart at a fixed spot just behind the weapon, with no rotation, so every shot
        // starts from the same pose.
        dardo.transform.localPosition = new Vector3(0, 0, -0.15f);
        dardo.transform.localEulerAngles = Vector3.zero;
        dardo.gameObject.SetActive(true);
        dardo.dardo_disparado = true;

        Rigidbody body = dardo.GetComponent<Rigidbody>();
        Collider coll = dardo.GetComponent<Collider>();
        body.isKinematic = false;
        body.useGravity = true;
        body.velocity = transform.forward * fuerza;
        coll.isTrigger = false;
        dardo.transform.parent = null;
        cargada = false;
        dardo = null;
        tiempoActualEnElUltimoDisparo = Time.time;

        AudioSource.PlayClipAtPoint(Sonidos.sonidos.lanzar_dardo,transform.position,0.6f);
    }

    public void asignar_dardo(Dardo dardo)
    {
        this.dardo = dardo;
        dardo.transform.parent = transform;
        cargada = true;
    }
}
