/*
 * An empty component; CamaraFinal and Controlador find the camera object through it.
 */
using UnityEngine;

public class Camara : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

}
