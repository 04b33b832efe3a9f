/*
 * A UI button that makes the held Arma fire on pointer down, and does nothing when none is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Disparar : MonoBehaviour, IPointerDownHandler {

	public void OnPointerDown (PointerEventData eventData) {

		if (Cartera.cartera.arma_en_mano != null) {

			Cartera.cartera.arma_en_mano.disparar();

		}

	}
}
