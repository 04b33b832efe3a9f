using UnityEngine;

/// <summary>
/// The player's panting while chased: its sound plays while activada is on.
/// </summary>
public class Agitacion : MonoBehaviour
{
    [HideInInspector]
    public bool activada;
    AudioSource fuente;

    private void Awake()
    {
        fuente = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (activada && !fuente.isPlaying)
        {
            fuente.Play();
        }
        else if (!activada && fuente.isPlaying)
        {
            fuente.Stop();
        }
    }
}
