/*
 * Copiar snaps this transform's position, rotation or both to objetivo, as the two flags choose.
 */
using UnityEngine;

public class Posicionar : MonoBehaviour
{
    public Transform objetivo;
    public bool copiarPosicion;
    public bool copiarRotacion;

    public void Copiar()
    {
        if (copiarPosicion)
            transform.position = objetivo.position;
        if (copiarRotacion)
            transform.rotation = objetivo.rotation;
    }
}
