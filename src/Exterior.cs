/*
 * Shows the loader at start and, after 11 seconds, hides the skip button, plays the loader's
 * Cargar animation and loads EscenaJuego asynchronously 1.5 seconds later. SaltarAnimacion takes
 * the same path at once and sets saltado, which the timed coroutine checks after its wait so it
 * doesn't start the load a second time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Exterior : MonoBehaviour
{
    public GameObject cargador;
    public GameObject botonSaltar;
    private bool saltado;

    private void Start()
    {
        cargador.SetActive(true);
        StartCoroutine(Escena());
    }

    private IEnumerator Escena()
    {
        yield return new WaitForSeconds(11f);

        //Evita que se cargue el siguiente codigo si el jugador salto la animacion
        if (saltado)
            yield break;

        botonSaltar.SetActive(false);
        cargador.GetComponent<Animator>().Play("Cargar");
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadSceneAsync("EscenaJuego");
    }

    public void SaltarAnimacion()
    {
        StartCoroutine(Saltar());
    }

    public IEnumerator Saltar()
    {
        saltado = true;
        botonSaltar.SetActive(false);
        cargador.GetComponent<Animator>().Play("Cargar");
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadSceneAsync("EscenaJuego");
    }

}
