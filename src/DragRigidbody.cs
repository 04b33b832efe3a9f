using UnityEngine;

/// <summary>
/// Drags the bone in hand of the knocked-down killer: while arrastrar is on, the bone is pulled
/// toward a point in front of the camera.
/// </summary>
public class DragRigidbody : MonoBehaviour
{
    [HideInInspector]
    public bool arrastrar;
    public float distancia = 1.5f;
    public float fuerza = 10f;
    Transform camara;

    public bool esta_arrastrando
    {
        get { return arrastrar && enabled && Cartera.cartera.hueso_en_mano != null; }
    }

    private void Awake()
    {
        camara = FindObjectOfType<Camara>().transform;
    }

    private void Update()
    {
        if (!esta_arrastrando)
            return;

        Rigidbody hueso = Cartera.cartera.hueso_en_mano.GetComponent<Rigidbody>();
        Vector3 objetivo = camara.position + camara.forward * distancia;
        hueso.velocity = (objetivo - hueso.transform.position) * fuerza;
    }
}
