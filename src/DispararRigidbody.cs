/*
 * Throws this object's Rigidbody toward a point on a ray by briefly hanging it from a spring joint
 * on a kinematic helper. disparar raycasts up to 100 units against the Estatico and Techo layers
 * and returns with no effect if nothing is hit. Otherwise it moves the helper to the target and
 * connects the body, and desenganchar releases it 0.1 s later.
 */
using UnityEngine;

public class DispararRigidbody : MonoBehaviour {

    Psicopata psicopata;

    SpringJoint joint;

    Rigidbody body;

    void Awake () {

        psicopata = FindObjectOfType<Psicopata>();

        body = GetComponent<Rigidbody>();


    }

    public void disparar (Vector3 origen, Vector3 direccion, float fuerza,
        Vector3 posicion_hueso) {

        RaycastHit hit;

        if (!Physics.Raycast(origen, direccion, out hit, 100, LayerMask.GetMask("Estatico", "Techo"))) {
            return;
        }

        // The helper and its joint are created on first use and reused afterwards.
        if(!joint){

            GameObject obj = new GameObject("Rigidbody Arrastrador"); 

            Rigidbody arrastrador = obj.AddComponent<Rigidbody>();

            joint = obj.AddComponent<SpringJoint>();

            joint.autoConfigureConnectedAnchor = false;

            arrastrador.isKinematic = true;

        } 

        Ray ray = new Ray(origen, direccion);

        float dist_jugador_hueso = Vector3.Distance(origen, posicion_hueso);

        float dist_jugador_techo = Vector3.Distance(origen, hit.point);
        float dist_hueso_techo = Vector3.Distance(posicion_hueso, hit.point);

        // Example: bone 2 from origen, fuerza 1, hit 5 away: 3 < 5, so distance 3. Hit 2.5 away on
        // the same line: 3 > 2.5, so distance 2 + 0.5, ending on the hit point.
        float distancia = dist_jugador_hueso + fuerza > dist_jugador_techo ? 
                            dist_jugador_hueso + dist_hueso_techo :
                            dist_jugador_hueso + fuerza;

        Vector3 objetivo = ray.GetPoint(distancia);

        joint.transform.position = objetivo;
        joint.connectedBody = body;

        Invoke("desenganchar", 0.1f);


    }

    void desenganchar () {

        joint.connectedBody = null;

    }

}
