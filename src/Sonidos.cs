/*
 * Gathers the scene's audio clips in one component and, in Awake, puts that component in a static
 * field, so other scripts reach a clip through Sonidos.sonidos; nothing here plays a sound.
 */
using UnityEngine;

/// <summary>
/// The scene's sound clips, one per name the scripts play; the arrays hold variations picked at
/// random.
/// </summary>
public class Sonidos : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only, so it is null until that Awake runs, and with two instances in a scene
    /// the last one to wake wins.
    /// </summary>
    public static Sonidos sonidos;

    /// <summary>
    /// Header only adds a caption above the fields that follow it in the Inspector; it changes
    /// nothing at run time.
    /// </summary>
    [Header("Menu")]
    public AudioClip seleccionar;
    public AudioClip seleccionar_2;

    [Header("Objetos")]
    public AudioClip agarrar_objeto;
    public AudioClip[] caida_objeto;
    public AudioClip caida_botella;
    public AudioClip lanzar_dardo;
    public AudioClip escopeta_disparo;
    public AudioClip escopeta_recarga;

    [Header("Trabas")]
    public AudioClip baul_abrir;
    public AudioClip abrir_puerta_de_metal;
    public AudioClip cortar;
    public AudioClip caja_rompiendose;
    public AudioClip destruir_camara;
    public AudioClip romper_vidrio;
    public AudioClip romper_pintura;
    public AudioClip desbloquear_candado;
    public AudioClip camara_beep_beep;

    [Header("Casa")]
    public AudioClip[] abrir_puerta;
    public AudioClip cerrar_puerta;
    public AudioClip[] abrir_puerta_pequeña;
    public AudioClip abrir_cajon;
    public AudioClip arrastrar_mueble;
    public AudioClip atravesar_agujero;
    public AudioClip suelo_derrumbe;
    public AudioClip[] piso_cruje;

    [Header("Jugador")]
    public AudioClip cambio_de_hora;
    public AudioClip psicopata_grito;

    private void Awake()
    {
        sonidos = this;
    }
}
