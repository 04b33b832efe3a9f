/*
 * A singleton holding what the player carries in three slots: objeto, arma and hueso. Queries test
 * the slots for null or for a type; obtener_contenido returns the first filled slot in the order
 * objeto, arma, hueso, or null when all three are empty.
 */
using UnityEngine;

public class Cartera : MonoBehaviour {

	public static Cartera cartera;

	[HideInInspector]
	public Objeto objeto_en_mano;
	[HideInInspector]
	public Arma arma_en_mano;
	[HideInInspector]
	public Hueso hueso_en_mano;

	void Awake () {
		// Set in Awake so other components can read Cartera.cartera from their Update.
		cartera = this;
	}
	
	public bool contiene_algo () {
		return objeto_en_mano != null || arma_en_mano != null || hueso_en_mano != null;
	}
	public bool contiene_objeto () {	
		return objeto_en_mano != null;
	}
	public bool contiene_arma () {	
		return arma_en_mano != null;
	}
	public bool contiene_hueso () {	
		return hueso_en_mano != null;
	}
	//Devuelve true si contiene el elemento "T".
	public bool contiene<T> () {

        // An empty slot never matches, since an is test on null is false.
        return objeto_en_mano is T || arma_en_mano is T || hueso_en_mano is T;

	}
	//Devuelve el elemento que posea en la cartera.
	public Elemento obtener_contenido  () {

        if (objeto_en_mano != null)
            return objeto_en_mano;

        else if (arma_en_mano != null)
            return arma_en_mano;

        else if (hueso_en_mano != null)
            return hueso_en_mano;
        
        else 
			return null;

	}

}
