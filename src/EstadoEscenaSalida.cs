/*
 * Plays the escape ending. Start runs the camera's "CamaraEscapar" animation, shows the UI_Canvas
 * end sign at 6.7 seconds and loads "EscenaMenu" at 12 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EstadoEscenaSalida : MonoBehaviour
{
    public GameObject camara;
    AudioSource fuente;

    private void Awake()
    {
        fuente = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        camara.GetComponent<Animator>().Play("CamaraEscapar");
        // Invoke finds these methods by their names, so renaming either method silently breaks its
        // timer.
        Invoke("activar_cartel_fin", 6.7f);
        Invoke("cambiar_escena", 12f);
    }

    void activar_cartel_fin()
    {
        UI_Canvas.ui_canvas.cartel_fin.SetActive(true);
    }

    void cambiar_escena()
    {
        SceneManager.LoadScene("EscenaMenu");
    }
}
