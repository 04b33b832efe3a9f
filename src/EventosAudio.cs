/*
 * Plays clip number index from audios at the matching entry of volumenes, either on the assigned
 * source or as a one-shot at the matching entry of posiciones. When the main source is busy, an
 * extra AudioSource is added to this object so the sounds overlap, and extras that have finished
 * are removed right after. The three arrays are read with the same index, so they must line up.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventosAudio : MonoBehaviour
{
    public enum Tipo { DesdeElComponente, Instantaneo };

    public Tipo tipo;
    public AudioSource fuente;
    public AudioClip[] audios;
    public Transform[] posiciones;
    public float[] volumenes;
    private List<AudioSource> fuentesLista = new List<AudioSource>();

    public void reproducir_audio(int index)
    {
        switch (tipo)
        {
            case Tipo.DesdeElComponente:
                // Play on a busy source would cut off its current clip, so the new clip goes to a
                // freshly added component instead.
                if (fuente.isPlaying)
                {
                    fuentesLista.Add(gameObject.AddComponent<AudioSource>());
                    int p = fuentesLista.Count - 1;
                    fuentesLista[p].clip = audios[index];
                    fuentesLista[p].volume = volumenes[index];
                    fuentesLista[p].Play();

                    limpiar_fuentes();
                }
                else
                {
                    fuente.clip = audios[index];
                    fuente.volume = volumenes[index];
                    fuente.Play();
                }

                break;

            case Tipo.Instantaneo:
                AudioSource.PlayClipAtPoint(audios[index], posiciones[index].position, volumenes[index]);
                break;
        }
    }

    private void limpiar_fuentes()
    {
        // Stepping i back after RemoveAt keeps the entry that slides into slot i from being
        // skipped.
        for (int i = 0; i < fuentesLista.Count; i++)
            if (!fuentesLista[i].isPlaying)
            {
                Destroy(fuentesLista[i]);
                fuentesLista.RemoveAt(i);
                i--;
            }
    }

}
