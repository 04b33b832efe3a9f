/*
 * Deactivates the GameObject at the given index of objetos.
 */
using UnityEngine;

public class EventosObjetos : MonoBehaviour
{
    public GameObject[] objetos;

    public void desactivar_objeto(int index)
    {
        objetos[index].SetActive(false);
    }

}
