/*
 * A cutter that offers Cortar while a Pinza is held and it is not yet cut; cutting plays Cortar
 * and clears con_electricidad on pasadiso.
 */
using UnityEngine;

public class CortadorDeElectricidad : Elemento {

    public Pasadiso pasadiso;

    Animator animator;

    bool cortado;

    protected override void Awake () {

        base.Awake();

        animator = GetComponentInParent<Animator>();

    }
    void Update () {

        if (Cartera.cartera.contiene<Pinza>() && !cortado) {

            asignar_accion(Accion.Cortar);

        } else {

            asignar_accion(Accion.SinAccion);

        }

    }
    /// <summary>
    /// This method does not test cortado itself; the cut is blocked only by Update setting
    /// SinAccion.
    /// </summary>
    public override void accion_general () {

        cortar();

    }
    void cortar () {

        animator.Play("Cortar");

        pasadiso.con_electricidad = false;

        cortado = true;

    }

}
