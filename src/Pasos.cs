using UnityEngine;

public class Pasos : MonoBehaviour
{
    public AudioClip[] pasos;

    /// <summary>
    /// Plays one footstep, picked at random, through the given source.
    /// </summary>
    public void PlayFootstepSounds(AudioSource fuente)
    {
        fuente.clip = pasos[Random.Range(0, pasos.Length)];
        fuente.Play();
    }
}
