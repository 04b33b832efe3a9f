/*
 * A UI button that acts on every MeshRenderer collected at Start. On each press, Tipo1 flips every
 * renderer's enabled state, while Tipo2 strips all of their materials.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DesactivarElementos : MonoBehaviour, IPointerDownHandler {

    public enum Tipo {Tipo1, Tipo2}
    public Tipo tipo;

    List<MeshRenderer> render = new List<MeshRenderer>();

    void Start () {
        // FindObjectsOfType returns only active objects, so renderers on objects that are inactive
        // at Start are never collected.
        GameObject[] gameobjects = FindObjectsOfType<GameObject>();

        for (int i = 0; i < gameobjects.Length; i++)
        {
            MeshRenderer rend = gameobjects[i].GetComponent<MeshRenderer>();
            if(rend != null)
            {
                render.Add(rend);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        switch (tipo)
        {
            case (Tipo.Tipo1):
                foreach (MeshRenderer re in render)
                {
                    re.enabled = !re.enabled;
                }
                break;

            case (Tipo.Tipo2):
                foreach (MeshRenderer re in render)
                {
                    // No copy of the old materials is kept, so another press cannot restore them.
                    re.materials = new Material[0];
                }
                break;
        }
    }
}
