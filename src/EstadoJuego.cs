/*
 * Keeps the options chosen in the menu alive across scene loads as a single persisting instance.
 * The first object to wake becomes estadoJuego and survives loads, and any later copy destroys
 * itself. Scene scripts read the flags and difficulty from it after EstablecerOpciones has filled
 * them.
 */
using UnityEngine;

public class EstadoJuego : MonoBehaviour
{
    [HideInInspector]
    public bool bloqueosAdicionales;
    [HideInInspector]
    public bool pisosCrujen;
    [HideInInspector]
    public bool modoFantasma;
    [HideInInspector]
    public string codigoEnEscena;

    public enum Dificultad
    {
        Extrema,
        Dificil,
        Normal,
        Facil,
        Fantasma,
    }
    [HideInInspector]
    public Dificultad dificultad = Dificultad.Dificil;

    public static EstadoJuego estadoJuego;

    void Awake()
    {
        if (estadoJuego == null)
        {
            estadoJuego = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (estadoJuego != this)
        {
            Destroy(gameObject);
        }
    }

    public void EstablecerOpciones(int dif, bool bloqueosAdicionales, bool pisosCrujen, bool modoFantasma, string codigoEnEscena)
    {
        // The int is cast by declaration order: 0 Extrema, 1 Dificil, 2 Normal, 3 Facil, 4
        // Fantasma.
        dificultad = (Dificultad)dif;
        this.bloqueosAdicionales = bloqueosAdicionales;
        this.pisosCrujen = pisosCrujen;
        this.modoFantasma = modoFantasma;
        this.codigoEnEscena = codigoEnEscena;
    }
}
