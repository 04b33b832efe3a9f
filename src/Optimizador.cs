/*
 * Shows the mesh renderers of one floor out of three. Start walks each floor's root objects and
 * their descendants into a list, keeps the MeshRenderers found on them, turns all of them off and
 * then shows floor 1. ActivarPiso switches floors by turning off the other two floors' renderers
 * and turning on the chosen floor's, and skips the work when that floor is already shown. Only
 * renderer components are toggled; the GameObjects stay active.
 */
using System.Collections.Generic;
using UnityEngine;

public class Optimizador : MonoBehaviour
{
    public GameObject[] objetosPiso1;
    public GameObject[] objetosPiso2;
    public GameObject[] objetosPiso3;
    /// <summary>
    /// Starts at 0, which matches no floor, so the ActivarPiso(1) call in Start applies.
    /// </summary>
    private int pisoActivado;

    private List<GameObject> objetosTotalesPiso1 = new List<GameObject>();
    private List<GameObject> objetosTotalesPiso2 = new List<GameObject>();
    private List<GameObject> objetosTotalesPiso3 = new List<GameObject>();

    private List<MeshRenderer> mallasPiso1 = new List<MeshRenderer>();
    private List<MeshRenderer> mallasPiso2 = new List<MeshRenderer>();
    private List<MeshRenderer> mallasPiso3 = new List<MeshRenderer>();

    private void Start()
    {
        ExtraerHijosEnUnaLista(objetosPiso1, objetosTotalesPiso1);
        ExtraerHijosEnUnaLista(objetosPiso2, objetosTotalesPiso2);
        ExtraerHijosEnUnaLista(objetosPiso3, objetosTotalesPiso3);

        ExtraerMeshRendererEnUnaLista(objetosTotalesPiso1, mallasPiso1);
        ExtraerMeshRendererEnUnaLista(objetosTotalesPiso2, mallasPiso2);
        ExtraerMeshRendererEnUnaLista(objetosTotalesPiso3, mallasPiso3);

        // Every floor starts hidden so that only the floor activated next is visible.
        DesactivarMeshRenderer(mallasPiso1, mallasPiso2, mallasPiso3);

        ActivarPiso(1);
    }

    public void ActivarPiso(int piso)
    {
        switch (piso)
        {
            case 1:
                // E.g. on floor 1, ActivarPiso(2) hides floors 1 and 3 and shows floor 2; a second
                // ActivarPiso(2) changes nothing.
                if (pisoActivado != piso)
                {
                    DesactivarMeshRenderer(mallasPiso2, mallasPiso3);
                    ActivarMeshRenderer(mallasPiso1);
                }
                break;

            case 2:
                if (pisoActivado != piso)
                {
                    DesactivarMeshRenderer(mallasPiso1, mallasPiso3);
                    ActivarMeshRenderer(mallasPiso2);
                }
                break;

            case 3:
                if (pisoActivado != piso)
                {
                    DesactivarMeshRenderer(mallasPiso1, mallasPiso2);
                    ActivarMeshRenderer(mallasPiso3);
                }
                break;
        }

        // Stored even for a number other than 1, 2 or 3, which changes no renderers but makes the
        // next call for any floor apply again.
        pisoActivado = piso;
    }

    private void ActivarMeshRenderer(List<MeshRenderer> lista)
    {
        for (int i = 0; i < lista.Count; i++)
            lista[i].enabled = true;
    }

    /// <summary>
    /// params lets one call turn off any number of floor lists.
    /// </summary>
    private void DesactivarMeshRenderer(params List<MeshRenderer>[] listas)
    {
        for (int i = 0; i < listas.Length; i++)
            for (int j = 0; j < listas[i].Count; j++)
                listas[i][j].enabled = false;
    }

    private void ExtraerMeshRendererEnUnaLista(List<GameObject> objetos, List<MeshRenderer> lista)
    {
        for (int i = 0; i < objetos.Count; i++)
        {
            MeshRenderer extraerMesh = objetos[i].GetComponent<MeshRenderer>();

            // Objects without a MeshRenderer are skipped; only the component on the object itself
            // is taken, since descendants are already in the list.
            if (extraerMesh != null)
                lista.Add(extraerMesh);
        }
    }

    private void ExtraerHijosEnUnaLista(GameObject[] objetos, List<GameObject> lista)
    {
        for (int i = 0; i < objetos.Length; i++)
            ExtraerHijosEnUnaLista(objetos[i], lista);
    }

    /// <summary>
    /// Adds the object, then each child, and recurses into every child so that grandchildren and
    /// deeper levels are reached.
    /// </summary>
    private void ExtraerHijosEnUnaLista(GameObject objeto, List<GameObject> lista)
    {
        lista.Add(objeto);

        for (int i = 0; i < objeto.transform.childCount; i++)
        {
            lista.Add(objeto.transform.GetChild(i).gameObject);
            ExtraerHijosEnUnaLista(objeto.transform.GetChild(i).gameObject, lista);
        }
    }

}
