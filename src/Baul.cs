/*
 * A chest that offers Agarrar only while a LlaveOxidada is held, rechecked every frame; acting on
 * it plays Abrir and a sound and sets abierto, which CajaDeMadera reads.
 */
using UnityEngine;

public class Baul : Elemento {

    Animator animator;

    [HideInInspector]
    public bool abierto;

    protected override void Awake() {

        base.Awake();

        // The Animator is looked up on this object or its parents, so the Abrir state must exist
        // there.
        animator = GetComponentInParent<Animator>();
        
    }
    void Update() {

        if (Cartera.cartera.contiene<LlaveOxidada>()) {

            asignar_accion(Accion.Agarrar);

        } else {

            asignar_accion(Accion.SinAccion);

        }

    }
    public override void accion_general() {

		animator.Play("Abrir");

		AudioSource.PlayClipAtPoint(Sonidos.sonidos.baul_abrir, transform.position, 0.35f);

		abierto = true;

    }
}
