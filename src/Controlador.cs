using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Controlador : MonoBehaviour, IPointerDownHandler {

	public static Controlador controlador;

	public Image imagenPrincipal;
	public Image imagenInferior;
	public Image imagenSuperiorIzquierda;
	public Sprite[] iconos;

	FP_Controller fp_controller;
	Transform camara;


	void Awake () {

		controlador = this;

		fp_controller = FindObjectOfType<FP_Controller>();

		camara = FindObjectOfType<Camara>().transform;

	}
	

	/// <summary>
	/// Keyboard shortcuts and icon refresh run every frame alongside touch buttons.
	/// </summary>
	void Update () {

		AlPresionar();

		ActualizarIcono();

	}
	void ActualizarIcono () {

		if (Vista.vista.obtener_elemento() == -1)
			imagenPrincipal.enabled = false;
		else {

			imagenPrincipal.enabled = true;
			// The element index from Vista must be within iconos, otherwise IndexOutOfRange.
			imagenPrincipal.sprite = iconos[Vista.vista.obtener_elemento()];

		}

		imagenInferior.enabled = Cartera.cartera.contiene_algo();


	}
	//Si se presionan las teclas que forman el control de un objeto arrojar(), agarra() y más.
	public void AlPresionar () {

		if(Input.GetKeyDown("e"))
			agarrar_objeto();
		
		if (Input.GetKeyDown("r"))
			soltar_objeto();
		
		if (Input.GetKeyDown("c"))
			agacharse();
		
		if (Input.GetKeyDown("space"))
			disparar();

	}
	//Intenta agarrar un objeto que está en vista.
	public void agarrar_objeto () {

		if (Vista.vista.algun_objeto_en_vista()) {

			if (Vista.vista.elemento_en_vista.accion != Elemento.Accion.SinAccion)
				Vista.vista.elemento_en_vista.accion_general();

		}

	}
	//Deja lo que tenga en mano; si es un hueso, antes lo lanza.
	public void soltar_objeto () {

		// A bone is thrown first, then also released by the generic drop below.
		if (Cartera.cartera.hueso_en_mano != null) {

			// Force 1 means the bone lands at most 1 unit beyond its current distance.
			Cartera.cartera.hueso_en_mano.GetComponent<DispararRigidbody>().disparar(camara.position, camara.forward, 1, 
													Cartera.cartera.hueso_en_mano.transform.position);

		}

		if (Cartera.cartera.contiene_algo())
			Cartera.cartera.obtener_contenido().accion_secundaria(true);

	}
	//Arroja algún arma que tenga en la mano.
	public void disparar () {

		if (Cartera.cartera.arma_en_mano != null) {

			Cartera.cartera.arma_en_mano.disparar();

		}

	}
	//Se agacha o se para si está agachado y puede pararse.
	public bool agacharse (bool pararse = false) {

		// Forced stand ignores CanStand.
		if (pararse) {
			fp_controller.crouch = false;
			return fp_controller.crouch;
		}

		fp_controller.crouch = !(fp_controller.IsCrouching() && fp_controller.CanStand());
		return fp_controller.crouch;

	}

	//Evento al apretar los botones virtuales en el móvil.
	public void OnPointerDown (PointerEventData eventData) {

		if (Vista.vista.algun_objeto_en_vista()) {

			if (Vista.vista.elemento_en_vista.accion != Elemento.Accion.SinAccion)
				Vista.vista.elemento_en_vista.accion_general();

		}
	}
}
