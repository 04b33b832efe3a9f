using UnityEngine;

/// <summary>
/// Finds, every frame, the element the camera looks at within reach. Walls in between hide it.
/// </summary>
public class Vista : MonoBehaviour
{
    public static Vista vista;

    public float alcance = 2.5f;

    [HideInInspector]
    public Elemento elemento_en_vista;

    Transform camara;

    private void Awake()
    {
        vista = this;
        camara = FindObjectOfType<Camara>().transform;
    }

    private void Update()
    {
        RaycastHit hit;
        elemento_en_vista = null;

        // Walls are in the mask so they stop the ray; only a hit on an element or a bone counts.
        if (Physics.Raycast(camara.position, camara.forward, out hit, alcance, LayerMask.GetMask("Elemento", "Hueso", "Estatico", "ElementoConColision")))
        {
            elemento_en_vista = hit.transform.GetComponent<Elemento>();
        }
    }

    public bool algun_objeto_en_vista()
    {
        return elemento_en_vista != null;
    }

    /// <summary>
    /// The element's action as an icon index, or -1 when nothing is in view or it has no action.
    /// </summary>
    public int obtener_elemento()
    {
        if (!algun_objeto_en_vista() || elemento_en_vista.accion == Elemento.Accion.SinAccion)
            return -1;

        return (int)elemento_en_vista.accion;
    }
}
