/*
 * Base class for interactive things. Each holds an Accion that Controlador checks before calling
 * accion_general, which subclasses override along with accion_secundaria. asignar_accion, which
 * subclasses such as Baul call every Update, also moves the object to another layer while the
 * action is SinAccion and restores the old layer when an action returns.
 */
using UnityEngine;

public class Elemento : MonoBehaviour {

	public enum Accion {Agarrar, Romper, Cortar, Disparar, SinAccion}
	[HideInInspector]
	public Accion accion;

	Informacion informacion;

	int layer_anterior;
    bool layer_cambiada;


	protected virtual void Awake () {

		informacion = GetComponent<Informacion>();

	}
	protected virtual void Start () {

	}
	public virtual void accion_general () {
	}
    public virtual void accion_secundaria (bool expulsarHaciaAdelante) {
    }
	/// <summary>
	/// Entering SinAccion saves the layer and switches to "RealTimeLight" only when cambiar_layer
	/// is true; leaving it restores the saved layer.
	/// </summary>
	public void asignar_accion (Accion accion, bool cambiar_layer = true) {

		if (accion == Accion.SinAccion) {

            // Because of layer_cambiada, repeated SinAccion calls save the layer only once, so the
            // saved layer is never overwritten by RealTimeLight.
            if (!layer_cambiada) {

                layer_anterior = gameObject.layer;

                if (cambiar_layer)
                    gameObject.layer = LayerMask.NameToLayer("RealTimeLight");

                layer_cambiada = true;

            }

        }
        else
        {
            if (layer_cambiada) {

                gameObject.layer = layer_anterior;
                layer_cambiada = false;

            }
                

        }

		this.accion = accion;

	}

}
