/*
 * At Awake, moves this object under padre and places it at the inspector's local position and
 * rotation.
 */
using UnityEngine;

public class Guardado : MonoBehaviour
{
    public Transform padre;
    public Vector3 posicion_local;
    public Vector3 rotacion_local;

    private void Awake()
    {
        transform.parent = padre;
        transform.localPosition = posicion_local;
        transform.localEulerAngles = rotacion_local;
    }

}
