/*
 * Runs the ending cutscene. Final waits one second, then Abrir reparents this camera under a new
 * Entidad object at the origin, deactivates the player and the Psicopata, enables the Animator and
 * plays Cinematica_1. activar_pantalla_negra shows the UI black screen and cambiar_de_escena loads
 * EscenaSalida.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CamaraFinal : MonoBehaviour {

	Jugador jugador;
	Psicopata psicopata;
	Animator animator;
	PuertaFinal puertaFinal;
	AudioSource fuente;

	void Awake () {

		jugador = FindObjectOfType<Jugador>();
		psicopata = FindObjectOfType<Psicopata>();
		animator = GetComponent<Animator>();
		puertaFinal = FindObjectOfType<PuertaFinal>();
		fuente = FindObjectOfType<Camara>().GetComponent<AudioSource>();

	}

	public void Final () {

		Invoke("Abrir", 1);

	}
	void Abrir () {

		GameObject entidad = new GameObject("Entidad");
		entidad.transform.position = Vector3.zero;

		transform.parent = entidad.transform;

		// The parent sits at the origin, so the camera ends with a local position of zero too.
		transform.position = Vector3.zero;

		jugador.gameObject.SetActive(false);
		psicopata.gameObject.SetActive(false);

		animator.enabled = true;

		ObjetosEnMano.activar_elemento(ObjetosEnMano.mujer, string.Empty);

		animator.Play("Cinematica_1");

	}
	public void activar_pantalla_negra () {
		UI_Canvas.ui_canvas.pantalla_negra.SetActive(true);
	}
	void cambiar_de_escena () {
		SceneManager.LoadScene("EscenaSalida");
	}

}
