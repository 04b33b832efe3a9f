/*
 * Makes this object follow objetivo in each LateUpdate, by position, rotation or both, as the
 * flags choose.
 */
using UnityEngine;

public class Copiar : MonoBehaviour {

    public Transform objetivo;
    public bool copiar_posicion;
    public bool copiar_rotacion;
    public float suavidad_rotacion = 10;

    private void Start()
    {
        // Detached at Start, so a parent's movement is not added on top of the copied pose.
        transform.parent = null;
    }

    /// <summary>
    /// Position snaps, rotation eases at rate suavidad_rotacion per second.
    /// </summary>
    void LateUpdate () {

        if (copiar_posicion) {

            transform.position = objetivo.position;
        }
        if (copiar_rotacion) {

            // Example: at 10 and 60 fps, each frame covers about a sixth of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, objetivo.rotation, suavidad_rotacion * Time.deltaTime);
        }

    }

}
