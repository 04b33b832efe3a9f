/*
 * A wooden box that can be taken only after baul is open and before it is placed; taking it runs
 * Objeto's accion_general and shows E_Caja in hand. colocar, explotar, trigger and inmovilizar are
 * called from outside to place it, hand its pieces to physics, switch its colliders' trigger mode
 * and freeze its body.
 */
using UnityEngine;

public class CajaDeMadera : Objeto {

	public Baul baul;

	public Rigidbody[] trozos;
	public BoxCollider[] box_colliders;
	BoxCollider colider;
	Rigidbody body;

	bool colocada;

    protected override void Awake () {

		base.Awake();

		body = GetComponent<Rigidbody>();

		colider = GetComponent<BoxCollider>();


	}
	public void colocar () {

		colocada = true;

		// Once colocada is set, Update keeps the action at SinAccion, so the box cannot be taken
		// again.
		colider.enabled = false;

	}
	public void explotar () {

		for (int i = 0; i < trozos.Length; i++) {

			// Pieces fall only when kinematic is cleared and gravity is turned on together.
			trozos[i].isKinematic = false;
			trozos[i].useGravity = true;

		}
		AudioSource.PlayClipAtPoint(Sonidos.sonidos.caja_rompiendose, transform.position, 0.15f);

	}
	void Update () {
		
		if (baul.abierto && !colocada) {

			asignar_accion(Accion.Agarrar);

		} else {

			asignar_accion(Accion.SinAccion);

		}


	}
	public void trigger (bool estado) {

		for (int i = 0; i < box_colliders.Length; i++) {

			box_colliders[i].isTrigger = estado;

		}

	}
	public void inmovilizar () {

		body.isKinematic = true;
		body.useGravity = false;

	}

	public override void accion_general () {

		if (baul.abierto) {

			base.accion_general();

            ObjetosEnMano.activar_elemento(ObjetosEnMano.caja_de_madera, "E_Caja");

        }

	}
	public override void accion_secundaria (bool expulsarHaciaAdelante) {
		base.accion_secundaria(expulsarHaciaAdelante);
	}

}
