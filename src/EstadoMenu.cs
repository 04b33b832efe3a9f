/*
 * Drives the main menu: buttons open and close panels and play selection sounds. Jugar copies the
 * dropdown and toggle choices into the persistent EstadoJuego before loading the yard scene. The
 * dropdown index doubles as the Dificultad enum value, and PisosCrujen, ModoFantasma and
 * CalcularBloqueos all derive from it. Personalized-ad consent is stored as an int under key "a"
 * and is reapplied to the interstitial ad manager at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EstadoMenu : MonoBehaviour
{
    public Dropdown dificultadCheck;
    public Toggle bloqueosAdicionalesCheck;
    public GameObject cargando;
    public GameObject carpeta;
    public GameObject opciones;
    public GameObject publicidadBoton;
    public GameObject opcionesDePrivacidad;
    public GameObject codigoCartel;

    public void Jugar()
    {
        // The static EstadoJuego and AdministradorCodigo instances must both exist when this runs.
        EstadoJuego.estadoJuego.EstablecerOpciones(Dificultad(), bloqueosAdicionalesCheck.isOn, PisosCrujen(),
            ModoFantasma(), AdministradorCodigo.administradorCodigo.codigo);
        cargando.SetActive(true);
        SceneManager.LoadScene("EscenaPatio");
    }

    bool PisosCrujen()
    {
        // Floors creak for dropdown indices 0, 1 and 4 (Extrema, Dificil, Fantasma) and stay quiet
        // otherwise.
        switch (Dificultad())
        {
            case 0:
            case 1:
            case 4: return true;
            case 2: 
            case 3: return false;
            default: return false;
        }
    }

    bool ModoFantasma()
    {
        return Dificultad() == 4;
    }

    void Start()
    {
        // A stored 1 means the player rejected personalized ads; 0 enables them.
        int rechazados = CentroDeDatos.CargarInt("a");
        EasyGoogleMobileAds.GetInterstitialManager().AnunciosPersonalizados(rechazados == 0);
    }

    public void ActivarOpcionesDePrivacidad()
    {
        opcionesDePrivacidad.SetActive(true);
        reproducir_sonido_seleccionar(1, 0.5f);
    }

    public void ActivarCodigoCartel()
    {
        codigoCartel.SetActive(true);
        reproducir_sonido_seleccionar(1, 0.5f);
    }

    public void DesactivarCodigoCartel()
    {
        codigoCartel.SetActive(false);
        reproducir_sonido_seleccionar(2, 0.5f);
    }

    public void AceptarAnunciosPersonalizados()
    {
        opcionesDePrivacidad.SetActive(false);
        EasyGoogleMobileAds.GetInterstitialManager().AnunciosPersonalizados(true);
        CentroDeDatos.GuardarInt("a", 0);
        reproducir_sonido_seleccionar(2, 0.5f);
    }

    public void RechazarAnunciosPersonalizados()
    {
        opcionesDePrivacidad.SetActive(false);
        EasyGoogleMobileAds.GetInterstitialManager().AnunciosPersonalizados(false);
        CentroDeDatos.GuardarInt("a", 1);
        reproducir_sonido_seleccionar(2, 0.5f);
    }

    public void AbrirOpcionesDePrivacidadEnElNavegador()
    {
        Application.OpenURL("https://privacy-policy.example/pagina-principal");
    }

    private void LateUpdate()
    {
        // Escape closes every panel and brings back the ads button, acting as a single back action
        // from any panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            carpeta.SetActive(false);
            opciones.SetActive(false);
            opcionesDePrivacidad.SetActive(false);
            publicidadBoton.SetActive(true);
            codigoCartel.SetActive(false);
            reproducir_sonido_seleccionar(2, 0.5f);
        }
    }

    /// <summary>
    /// Opens the folder after retraso seconds; Invoke finds Carpeta by its name.
    /// </summary>
    public void ActivarCarpeta(float retraso)
    {
        Invoke("Carpeta", retraso);
    }

    public void ActivarOpciones(float retraso)
    {
        Invoke("Opciones", retraso);
    }

    public void DesactivarOpciones()
    {
        opciones.SetActive(false);
        reproducir_sonido_seleccionar(2, 0.5f);
    }

    void Carpeta()
    {
        carpeta.SetActive(true);
        publicidadBoton.SetActive(false);
    }

    void Opciones()
    {
        opciones.SetActive(true);
    }

    public int Dificultad()
    {
        return dificultadCheck.value;
    }

    public int BloqueosPorDificultad()
    {
        return CalcularBloqueos();
    }

    /// <summary>
    /// Counts the locks of the chosen setup, which equals the number of lock objects
    /// EstadoEscena.Start enables for the same choice. The extra-lock toggle adds one, except for
    /// indices 0 and 4, which are fixed at 6. For example, Normal (2) with the toggle on gives 4 +
    /// 1 = 5. Any other index keeps the -1 starting value.
    /// </summary>
    int CalcularBloqueos()
    {
        int adicional = bloqueosAdicionalesCheck.isOn ? 1 : 0;
        int bloqueos = -1;
        switch (dificultadCheck.value)
        {
            case 0: bloqueos = 6; break;
            case 1: bloqueos = 5 + adicional; break;
            case 2: bloqueos = 4 + adicional; break;
            case 3: bloqueos = 3 + adicional; break;
            case 4: bloqueos = 6; break;
        }
        return bloqueos;
    }

    public void selector_de_dificultad_desplegado()
    {
        reproducir_sonido_seleccionar(1, 0.25f);
    }

    public void selector_de_dificultad_seleccionado()
    {
        reproducir_sonido_seleccionar(2, 0.2f);
    }

    public void reproducir_sonido_seleccionar(int sonido, float volumen = 0.5f)
    {
        AudioSource fuente = GetComponent<AudioSource>();
        // A sonido of 1 picks the first selection clip; any other value picks the second.
        fuente.clip = sonido == 1 ? Sonidos.sonidos.seleccionar : Sonidos.sonidos.seleccionar_2;
        fuente.volume = volumen;
        fuente.Play();
    }
}
