/*
 * A heater that, while a Martillo is held, offers Romper; acting on it stops the steam particles
 * and deactivates the zona_mortal object.
 */
using UnityEngine;

public class Calefon : Elemento {

	ParticleSystem vapor;
	GameObject zona_mortal;


    protected override void Awake() {

		base.Awake();

		// Depends on child order: index 0 carries the ParticleSystem, index 1 the zone.
		vapor = transform.GetChild(0).GetComponent<ParticleSystem>();
		zona_mortal = transform.GetChild(1).gameObject;

    }
    void Update () {

		if (Cartera.cartera.contiene<Martillo>()) {

			asignar_accion(Accion.Romper);

		} else {

			asignar_accion(Accion.SinAccion);

		}

    }
	public override void accion_general () {
		
		vapor.Stop();
		zona_mortal.SetActive(false);

	}

}
