/*
 * Decides which pickup items and locks exist in the game scene from the options held by the
 * persisting EstadoJuego. Start first switches every listed object off. It then turns on, per
 * difficulty, one random instance of each tool group plus a fixed set of single items and locks,
 * and bloqueosAdicionales adds more. The class also keeps the in-game hour used as a life counter,
 * and other scripts reach all of this through the static instance set in Awake.
 */
using UnityEngine;

public class EstadoEscena : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently awakened instance and is assigned in Awake, so scene scripts can
    /// read the hour and objects without a reference.
    /// </summary>
    public static EstadoEscena estadoEscena;
    [Header("Elementos")]
    public GameObject[] pinzas;
    public GameObject[] martillos;
    public GameObject[] tenazas;
    public GameObject[] codigos;
    public GameObject[] llavesOxidadas;
    public GameObject soplete;
    public GameObject llaveRoja;
    public GameObject llaveAzul;
    public GameObject cajaDeMadera;
    [Header("Trabas")]
    public GameObject electricidad;
    public GameObject madera;
    public GameObject candadoRojo;
    public GameObject candadoAzul;
    public GameObject soga;
    public GameObject tubo;

    /// <summary>
    /// Starts at 0 and is raised only by SumarHora. SinVidas turns true once it passes 5, so the
    /// sixth call to SumarHora exhausts the lives.
    /// </summary>
    int hora;

    private void Awake()
    {
        estadoEscena = this;
    }

    public int ObtenerHora() { return hora; }
    public bool SinVidas() { return hora > 5; }
    /// <summary>
    /// Pads with a single leading zero, so hour 3 gives "03:00".
    /// </summary>
    public string ObtenerHoraEnTexto() { return "0" + hora + ":00"; }
    public void SumarHora() { hora++;  }

    void Start()
    {
        // Everything is switched off first so the switch below only has to list what it turns on.
        // Without this, objects left active in the scene would stay in play on every difficulty.
        desactivar_objetos(pinzas);
        desactivar_objetos(martillos);
        desactivar_objetos(tenazas);
        desactivar_objetos(codigos);
        desactivar_objetos(llavesOxidadas);
        soplete.SetActive(false);
        llaveRoja.SetActive(false);
        llaveAzul.SetActive(false);
        cajaDeMadera.SetActive(false);
        electricidad.SetActive(false);
        madera.SetActive(false);
        candadoRojo.SetActive(false);
        candadoAzul.SetActive(false);
        soga.SetActive(false);
        tubo.SetActive(false);

        // The persisting EstadoJuego instance must exist here. For example, Facil without extra
        // locks enables only electricidad, candadoRojo and madera. Extrema and Fantasma share the
        // full set whatever bloqueosAdicionales says.
        switch (EstadoJuego.estadoJuego.dificultad)
        {
            case EstadoJuego.Dificultad.Facil:
                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                // With extra locks, Facil adds the blue padlock together with the rusty keys, blue
                // key and wooden box that go with it.
                if (EstadoJuego.estadoJuego.bloqueosAdicionales)
                {
                    activar_objetos_aleatoriamente(llavesOxidadas);
                    llaveAzul.SetActive(true);
                    cajaDeMadera.SetActive(true);
                    candadoAzul.SetActive(true);
                }
                llaveRoja.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
            break;
            case EstadoJuego.Dificultad.Normal:
                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                activar_objetos_aleatoriamente(llavesOxidadas);
                // On Normal the extra option adds only the rope lock.
                if (EstadoJuego.estadoJuego.bloqueosAdicionales)
                {
                    soga.SetActive(true);
                }
                llaveRoja.SetActive(true);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                candadoAzul.SetActive(true);
            break;
            case EstadoJuego.Dificultad.Dificil:
                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                activar_objetos_aleatoriamente(llavesOxidadas);
                // On Dificil the extra option adds the torch and the pipe lock.
                if (EstadoJuego.estadoJuego.bloqueosAdicionales)
                {
                    soplete.SetActive(true);
                    tubo.SetActive(true);
                }
                llaveRoja.SetActive(true);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                candadoAzul.SetActive(true);
                soga.SetActive(true);
            break;
            case EstadoJuego.Dificultad.Extrema:
            case EstadoJuego.Dificultad.Fantasma:
                activar_objetos_aleatoriamente(pinzas);
                activar_objetos_aleatoriamente(martillos);
                activar_objetos_aleatoriamente(tenazas);
                activar_objetos_aleatoriamente(codigos);
                activar_objetos_aleatoriamente(llavesOxidadas);
                soplete.SetActive(true);
                llaveRoja.SetActive(true);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                electricidad.SetActive(true);
                candadoRojo.SetActive(true);
                madera.SetActive(true);
                candadoAzul.SetActive(true);
                soga.SetActive(true);
                tubo.SetActive(true);
            break;
        }
    }

    /// <summary>
    /// Activates exactly one element, picked uniformly. The integer Random.Range excludes its upper
    /// bound, so indices run from 0 to Length-1. An empty array makes the index access throw, so
    /// each group needs at least one object.
    /// </summary>
    void activar_objetos_aleatoriamente(GameObject[] objetos)
    {
        objetos[Random.Range(0, objetos.Length)].SetActive(true);
    }

    void desactivar_objetos(GameObject[] objetos)
    {
        for (int i = 0; i < objetos.Length; i++)
        {
            objetos[i].SetActive(false);
        }
    }
}
