using System.Collections;
using UnityEngine;

/// <summary>
/// Warns that the knocked-down killer will wake up: the warning shows while it is down.
/// </summary>
public class AvisoPsicopataDespierte : MonoBehaviour
{
    public GameObject aviso;
    Psicopata psicopata;
    Coroutine mostrar;

    private void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
    }

    public void Activar()
    {
        if (mostrar != null) StopCoroutine(mostrar);
        mostrar = StartCoroutine(Mostrar());
    }

    IEnumerator Mostrar()
    {
        aviso.SetActive(true);
        while (psicopata.desmayado)
        {
            yield return null;
        }
        aviso.SetActive(false);
    }
}
