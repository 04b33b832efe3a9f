using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A UI button that, on pointer down, runs the same drop path through Controlador as the r key.
/// </summary>
public class DejarCaer : MonoBehaviour, IPointerDownHandler {

	public void OnPointerDown (PointerEventData eventData) {

		Controlador.controlador.soltar_objeto();

	}
}
