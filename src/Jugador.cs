/*
 * Controls the player's body through death, respawn, timed moves and falling. morir freezes
 * movement and, when attacked, turns the view with Mirar_A, empties the hands and, half a second
 * later, plays the camera's Morir animation and starts ResucitarEncerrado. That coroutine advances
 * the hour, ends the game when no lives remain, and otherwise puts the player at
 * posicion_encerrado and the Psicopata at punto_sotano. FP_Controller and FP_CameraLook are always
 * switched on and off together through movimiento_estado.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Jugador : MonoBehaviour
{
    public enum IniciarEn { Sotano, EncerradoEnLaSala }

    public IniciarEn iniciar_en;
    public Vector3 posicion_encerrado;
    public Vector3 rotacion_encerrado;

    private Psicopata psicopata;
    [HideInInspector]
    public bool en_el_aire;
    private Coroutine mover;
    private FP_Controller controlador_movimiento;
    private FP_CameraLook controlador_camara;
    private Animator camara_animator;
    [HideInInspector]
    public bool muerto;
    [HideInInspector]
    public Mirar_A mirar_a;
    private bool gravedad;
    /// <summary>
    /// Units per second the player sinks while gravedad is on; the fall speed is constant and does
    /// not accelerate.
    /// </summary>
    private float gravedad_fuerza = 9f;
    private Parpadeo parpadeo;
    private AudioSource audioSource;
    [HideInInspector]
    public Agitacion agitacion;
    public GameObject paquete_animacion_final;
    private int muertesSeguidas;

    private void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        controlador_movimiento = GetComponent<FP_Controller>();
        controlador_camara = GetComponent<FP_CameraLook>();
        // Expects the camera Animator on the first child of the first child; its own first child
        // has its local rotation zeroed on respawn.
        camara_animator = transform.GetChild(0).GetChild(0).GetComponent<Animator>();
        mirar_a = GetComponentInChildren<Mirar_A>();
        parpadeo = FindObjectOfType<Parpadeo>();
        audioSource = FindObjectOfType<Camara>().GetComponent<AudioSource>();
        agitacion = FindObjectOfType<Agitacion>();
    }

    private void Update()
    {
        // Moves straight down by gravedad_fuerza * deltaTime, e.g. 9 * 0.02 = 0.18 units per frame
        // at 50 fps, until a Piso trigger clears gravedad.
        if (gravedad)
            transform.position = new Vector3(transform.position.x, transform.position.y + (-gravedad_fuerza * Time.deltaTime), transform.position.z);
    }

    private void sonido_hora()
    {
        audioSource.clip = Sonidos.sonidos.cambio_de_hora;
        audioSource.loop = false;
        audioSource.volume = 0.7f;
        audioSource.Play();
    }

    private void desactivar_hora()
    {
        UI_Canvas.ui_canvas.hora.SetActive(false);
    }

    private IEnumerator ResucitarEncerrado()
    {
        EstadoEscena.estadoEscena.SumarHora();

        // SumarHora runs first, so the death that uses up the last life still advances the hour
        // before the game-over path starts.
        if (EstadoEscena.estadoEscena.SinVidas())
        {
            StartCoroutine(perder_el_juego());
            yield break;
        }

        yield return new WaitForSeconds(3.5f);

        // After an ad the count restarts at -2, so the first ad comes on the third respawn and
        // each later one after five more (-2 up to 3).
        muertesSeguidas++;
        if (muertesSeguidas == 3)
        {
            Publicidad.publicidad.MostrarIntersticial();
            muertesSeguidas = -2;
        }

        UI_Canvas.ui_canvas.hora.SetActive(true);
        // Cancels a hide still pending from an earlier respawn so it can't hide this display
        // before its own 4 seconds are up.
        CancelInvoke("desactivar_hora");
        Invoke("sonido_hora", 1.2f);
        Invoke("desactivar_hora", 4f);

        psicopata.resetear_posicion(psicopata.punto_sotano.position);
        psicopata.inmovil = true;
        mirar_a.activado = false;
        mirar_a.enabled = false;
        muerto = false;
        UI_Canvas.ui_canvas.sangre.SetActive(false);
        UI_Canvas.ui_canvas.sangreEstatica.SetActive(true);
        transform.position = posicion_encerrado;
        transform.eulerAngles = rotacion_encerrado;
        Controlador.controlador.agacharse(true);
        camara_animator.transform.GetChild(0).localEulerAngles = Vector3.zero;

        // Movement stays off for 7.8 seconds while Examinar plays; the Psicopata is reset 5
        // seconds after control returns.
        movimiento_estado(false);
        camara_animator.enabled = true;
        camara_animator.Rebind();
        camara_animator.Play("Examinar");
        parpadeo.ActivarParpadeo(2);

        yield return new WaitForSeconds(7.8f);
        movimiento_estado(true);
        yield return new WaitForSeconds(5f);
        psicopata.resetear_despues_del_ataque();
    }

    private IEnumerator perder_el_juego()
    {
        // Waits 5 s, hides the controls and shows the ending, then fades 14 s later and loads
        // EscenaMenu 1.6 s after that.
        yield return new WaitForSeconds(5f);

        UI_Canvas.ui_canvas.joystick.SetActive(false);
        UI_Canvas.ui_canvas.agacharse.SetActive(false);
        UI_Canvas.ui_canvas.configuracion.SetActive(false);

        UI_Canvas.ui_canvas.game_over.SetActive(true);
        paquete_animacion_final.SetActive(true);
        parpadeo.ActivarParpadeo(2);
        psicopata.gameObject.SetActive(false);
        yield return new WaitForSeconds(14f);
        UI_Canvas.ui_canvas.desvanecer.SetActive(true);
        yield return new WaitForSeconds(1.6f);

        SceneManager.LoadScene("EscenaMenu");
    }

    public void morir(bool atacado = false)
    {
        // Without atacado only movement stops and muerto is set; no respawn is scheduled from
        // here.
        agitacion.activada = false;
        movimiento_estado(false);
        muerto = true;

        if (atacado)
        {
            mirar_a.enabled = true;
            mirar_a.activado = true;
            ObjetosEnMano.vaciar_manos();
            Controlador.controlador.soltar_objeto();
            Invoke("reproducir_animacion_morir_camara", 0.5f);
        }
    }

    public void asignar_en_el_aire(bool estado)
    {
        en_el_aire = estado;
        // While airborne, movement is off and the manual gravity in Update runs; landing on a Piso
        // trigger reverses both.
        movimiento_estado(!estado);
        gravedad = estado;
    }

    private void reproducir_animacion_morir_camara()
    {
        UI_Canvas.ui_canvas.sangre.SetActive(true);
        camara_animator.enabled = true;
        // Rebind resets the Animator's bindings and state before the clip is played.
        camara_animator.Rebind();
        camara_animator.Play("Morir");
        StartCoroutine(ResucitarEncerrado());
    }

    public void electrocutar()
    {
        camara_animator.enabled = true;
        camara_animator.Rebind();
        camara_animator.Play("Electrocutar");
        morir();
    }

    public void lerp(Transform posicion_final, float suavidad)
    {
        // A new call stops the running move so two coroutines never pull the player at once.
        if (mover != null)
            StopCoroutine(mover);

        mover = StartCoroutine(mover_con_suavidad(posicion_final, suavidad));
    }

    private IEnumerator mover_con_suavidad(Transform posicion_final, float suavidad)
    {
        // The Psicopata's sight is blinded for the whole move and restored at the end, even if the
        // player died meanwhile.
        psicopata.vista_psicopata.hacer_ojos_ciegos = true;
        movimiento_estado(false);

        float tiempo = 0;
        // Runs for suavidad / 2.5 seconds and closes suavidad * deltaTime of the remaining gap
        // each frame; suavidad 5 gives 2 s at about 8% per frame at 60 fps (5/60).
        while (tiempo < suavidad / 2.5f)
        {
            transform.position = Vector3.Lerp(transform.position, posicion_final.position, suavidad * Time.deltaTime);
            tiempo += Time.deltaTime;
            yield return null;
        }

        // Control is not returned if morir ran during the move.
        if (!muerto)
            movimiento_estado(true);

        psicopata.vista_psicopata.hacer_ojos_ciegos = false;
    }

    public void movimiento_estado(bool estado)
    {
        controlador_movimiento.enabled = estado;
        controlador_camara.enabled = estado;
    }

    public Vector3 posicion_para_la_persecucion()
    {
        RaycastHit posicion_piso;

        // Casts 2 units straight down against the two agent floor layers only.
        Physics.Raycast(transform.position, -Vector3.up, out posicion_piso, 2f, LayerMask.GetMask("PisoAgente", "PisoAgenteFantasma"));

        if (posicion_piso.collider != null)
        {
            // On the PisoAgenteFantasma layer the floor object's own position is returned instead
            // of the hit point.
            if (posicion_piso.transform.gameObject.layer == LayerMask.NameToLayer("PisoAgenteFantasma"))
                return posicion_piso.transform.position;
            else
                return posicion_piso.point;
        }

        // Vector3.zero is returned when no floor lies within 2 units below.
        return Vector3.zero;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Piso"))
            asignar_en_el_aire(false);
    }
}
