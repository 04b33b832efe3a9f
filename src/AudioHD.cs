/*
 * Muffles a set of audio sources while geometry blocks the straight line to the scene's audio
 * listener. Start stores each source's inspector volume, then an endless coroutine tests the line
 * every frame and eases each volume toward that base or a fifth of it.
 */
using System.Collections;
using UnityEngine;

public class AudioHD:MonoBehaviour
{
    private static float APAGADOR = 0.2f;
    private Transform audioListener;
    public AudioSource[] fuentes;
    private float[] volumenesIniciales;

    private void Awake()
    {
        audioListener = FindObjectOfType<AudioListener>().transform;
    }
    private void Start()
    {
        volumenesIniciales = new float[fuentes.Length];
        for (int n = 0; n < fuentes.Length; n++)
        {
            volumenesIniciales[n] = fuentes[n].volume;
        }

        StartCoroutine(ReguladorDeSonido());
    }

    private bool Linecast()
    {
        return Physics.Linecast(transform.position, audioListener.position, LayerMask.GetMask("Estatico", "ElementoConColision", "PisoAgente"));
    }

    private IEnumerator ReguladorDeSonido()
    {
        float volumenFinal = 0;
        while (true)
        {
            bool linecast = Linecast();
            for (int n = 0; n < fuentes.Length; n++)
            {
                volumenFinal = (linecast ? volumenesIniciales[n] * APAGADOR : volumenesIniciales[n]);
                // The blend factor is 5*deltaTime: at 100 fps that is 0.05, so easing from 1.0
                // toward 0.2 gives 0.96 after the first frame.
                fuentes[n].volume = Mathf.Lerp(fuentes[n].volume, volumenFinal, 5 * Time.deltaTime);
            }
            yield return null;
        }
    }
}
