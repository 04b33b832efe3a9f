/*
 * Stores itself in the static musica field at Awake; DesvanecerMusica lowers the source's volume
 * by 0.5 per second, so a volume of 1 fades out in 2 seconds.
 */
using System.Collections;
using UnityEngine;

public class Musica : MonoBehaviour
{
    public static Musica musica;

    public AudioSource fuente;

    private void Awake()
    {
        musica = this;
    }

    public void DesvanecerMusica()
    {
        StartCoroutine(Desvanecer());
    }

    private IEnumerator Desvanecer()
    {
        float velocidad = 0.5f;

        while (fuente.volume > 0f)
        {
            fuente.volume -= velocidad * Time.deltaTime;
            yield return null;
        }
    }

}
