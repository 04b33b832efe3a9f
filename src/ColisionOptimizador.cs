/*
 * A trigger that, when the object tagged Jugador enters, calls ActivarPiso on the scene's
 * Optimizador with activarPiso.
 */
using UnityEngine;

public class ColisionOptimizador : MonoBehaviour {

	Optimizador optimizador;

	public int activarPiso;

	void Awake () {
		
		optimizador = FindObjectOfType<Optimizador>();

	}

	void OnTriggerEnter (Collider other) {

		if (other.gameObject.CompareTag("Jugador")) {

			optimizador.ActivarPiso(activarPiso);

		}

	}

}
