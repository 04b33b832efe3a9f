/*
 * A breakable camera built from three children in fixed order: intact model, broken model and
 * zona_peligrosa. While a Martillo is held and it is intact it offers Romper. Breaking swaps the
 * models, turns the zone off, sets rota, plays particles for 0.8 s and plays a sound.
 */
using UnityEngine;

public class CamaraDeVigilancia : Elemento {

	GameObject zona_peligrosa;

	GameObject camara_sana;
	GameObject camara_rota;

	[HideInInspector]
	public bool rota;

	public ParticleSystem particulas;

    protected override void Awake() {

		base.Awake();

		camara_sana = transform.GetChild(0).gameObject;
		camara_rota = transform.GetChild(1).gameObject;
		zona_peligrosa = transform.GetChild(2).gameObject;

    }
    protected override void Start () {

		base.Start();

		// Hidden in Start, after Awake has cached the child.
		camara_rota.SetActive(false);

	}
    void Update () {

		if (Cartera.cartera.contiene<Martillo>() && !rota) {
			
			asignar_accion(Accion.Romper);

		} else {

			asignar_accion(Accion.SinAccion);

		}

    }

	public override void accion_general () {

		romper();

	}

	/// <summary>
	/// romper does not check rota itself, so a second call replays the particles and sound.
	/// </summary>
	public void romper () {

		camara_sana.SetActive(false);
		camara_rota.SetActive(true);
		zona_peligrosa.SetActive(false);
		rota = true;

		particulas.gameObject.SetActive(true);
		particulas.Play();

		Invoke("desactivar_particulas", 0.8f);

		AudioSource.PlayClipAtPoint(Sonidos.sonidos.destruir_camara, transform.position, 0.6f);
	}

	void desactivar_particulas () {

		particulas.Stop();

	}

}
