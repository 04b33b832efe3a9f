/*
 * Drives the pursuing enemy on a NavMeshAgent. Start picks speeds and sleep time by difficulty and
 * leaves it resting until despertar runs 40 seconds later. Behaviour states are separate
 * components switched by activar_estado. Other objects steer it through nuevo_ruido and
 * actualizar_destino, which set the destination and the chase flag. Doors pause it on the way.
 * atacar kills a seen player. ragdoll knocks it out until resetear_desmayo fades it, revives it
 * and warps it to the patrol point farthest from the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Psicopata : MonoBehaviour
{
    public enum Modo
    {
        Patrulla,
        Persecucion,
        Alerta
    }
    [HideInInspector] public Modo modo;


    /// <summary>
    /// Active values, copied from one of the difficulty sets below in Start and still 0 before
    /// that. The two private speeds also divide the footstep interval.
    /// </summary>
    private float velocidadPatrulla;
    private float velocidadPersecucion;
    [HideInInspector] public float velocidadAlerta;
    [HideInInspector] public float tiempoDormir;

    [Header("Modo Facil")]
    public float velocidadPatrullaF;
    public float velocidadPersecucionF;
    public float velocidadAlertaF;
    public float tiempoDormirF;

    [Header("Modo Normal")]
    public float velocidadPatrullaN;
    public float velocidadPersecucionN;
    public float velocidadAlertaN;
    public float tiempoDormirN;

    [Header("Modo Dificil")]
    public float velocidadPatrullaD;
    public float velocidadPersecucionD;
    public float velocidadAlertaD;
    public float tiempoDormirD;

    [Header("Modo Extremo")]
    public float velocidadPatrullaE;
    public float velocidadPersecucionE;
    public float velocidadAlertaE;
    public float tiempoDormirE;

    public enum PersiguiendoA
    {
        Jugador,
        Objeto,
        PuntoDeDestino
    }

    public PersiguiendoA persiguiendoA = PersiguiendoA.PuntoDeDestino;

    [Header("Configuración")]
    public Transform ojos;

    public Material psicopata_difuso;
    public Material psicopata_transparente;

    [Header("Sonidos")]
    public AudioClip[] voces;

    public AudioSource fuenteVoz;
    public AudioSource fuenteExtra;
    public AudioSource fuentePasos;

    public SkinnedMeshRenderer mesh_psicopata;
    public MeshRenderer mesh_cuchillo;
    public MeshRenderer mesh_gancho;

    public Transform punto_sotano;

    /// <summary>
    /// Length of the pause at a closed door, derived from the agent speed in abrir_puerta.
    /// </summary>
    private float tiempo_en_abrir_puertas;
    [HideInInspector] public NavMeshAgent nav_mesh_agent;
    [HideInInspector] public Vector3 destino_actual;
    /// <summary>
    /// The state component last enabled by activar_estado; it stays null until the first
    /// activation, so there is nothing to disable then.
    /// </summary>
    private MonoBehaviour estado_actual;
    [HideInInspector] public Animator animator;
    /// <summary>
    /// Animator speed saved by suspender_destino and restored by continuar_hacia_destino after a
    /// door.
    /// </summary>
    private float velocidad_anterior;
    [HideInInspector] public MonoBehaviour EstadoPatrulla;
    [HideInInspector] public MonoBehaviour EstadoAlerta;
    [HideInInspector] public MonoBehaviour EstadoPersecucion;
    private Hueso[] huesos;
    [HideInInspector] public DragRigidbody drag_rigidbody;
    /// <summary>
    /// Set in Start and cleared when a destination is accepted. While set, it mutes voices and
    /// footsteps and lets despertar start the patrol.
    /// </summary>
    private bool en_reposo;
    [HideInInspector] public bool atacando;
    private Jugador jugador;
    [HideInInspector] public bool desmayado;
    [HideInInspector] public VistaPsicopata vista_psicopata;
    [HideInInspector] public bool persiguiendo;
    [HideInInspector] public bool inmovil;

    private Mirar_A mirar_a;

    private FP_Joystick joystick;
    private FP_Controller controlador;

    private Pasos pasos;

    private float ultimoPaso;
    /// <summary>
    /// Base footstep interval in seconds, divided by the current speed in tiempo_entre_pasos.
    /// </summary>
    private float tiempoEntrePasos = 0.8f;

    private Agitacion agitacion;
    private PuertaFinal puertaFinal;

    private BoxCollider colliderModoFantasma;
    /// <summary>
    /// True while the player stays inside this trigger; it forces the box collider off whatever
    /// state is requested.
    /// </summary>
    private bool forzarColliderTriggerModoFantasma;

    private void Awake()
    {
        nav_mesh_agent = GetComponent<NavMeshAgent>();
        EstadoPatrulla = GetComponent<EstadoPatrulla>();
        EstadoAlerta = GetComponent<EstadoAlerta>();
        EstadoPersecucion = GetComponent<EstadoPersecucion>();
        animator = GetComponent<Animator>();
        // Collects every Hueso in the scene, not only this object's children, and ragdoll switches
        // all of them.
        huesos = FindObjectsOfType<Hueso>();
        drag_rigidbody = GetComponent<DragRigidbody>();
        jugador = FindObjectOfType<Jugador>();
        vista_psicopata = FindObjectOfType<VistaPsicopata>();
        mirar_a = GetComponent<Mirar_A>();
        joystick = FindObjectOfType<FP_Joystick>();
        controlador = FindObjectOfType<FP_Controller>();
        pasos = GetComponent<Pasos>();
        agitacion = FindObjectOfType<Agitacion>();
        puertaFinal = FindObjectOfType<PuertaFinal>();

        colliderModoFantasma = GetComponent<BoxCollider>();
    }

    private void Start()
    {
        inicializar_variables_dependiendo_de_la_dificultad();

        en_reposo = true;
        // After 40 seconds the patrol starts only if it is still resting. A noise heard earlier
        // has already cleared en_reposo and started the persecution state, so despertar then does
        // nothing.
        Invoke("despertar", 40f);
        // The voice loop reschedules itself on each call. Random.Range with ints excludes the
        // upper bound, so the gap is 5 to 9 whole seconds.
        Invoke("reproducir_voz", Random.Range(5, 10));
    }

    private void OnDisable()
    {
        // Turns the agitation effect off whenever this component is disabled.
        agitacion.activada = false;
    }

    private void reproducir_voz()
    {
        // While attacking, knocked out or resting it only reschedules, so the loop keeps running
        // and resumes speaking later.
        if (atacando || desmayado || en_reposo)
        {
            Invoke("reproducir_voz", Random.Range(5,10));
            return;
        }
        fuenteVoz.clip = voces[Random.Range(0, voces.Length)];
        fuenteVoz.volume = 0.2f;
        fuenteVoz.loop = false;
        fuenteVoz.Play();

        Invoke("reproducir_voz", Random.Range(5, 10));
    }

    /// <summary>
    /// Fantasma reuses the Extremo values; a difficulty not listed here leaves all four values at
    /// 0.
    /// </summary>
    private void inicializar_variables_dependiendo_de_la_dificultad()
    {
        switch (EstadoJuego.estadoJuego.dificultad)
        {
            case EstadoJuego.Dificultad.Facil:
                velocidadPatrulla = velocidadPatrullaF;
                velocidadPersecucion = velocidadPersecucionF;
                velocidadAlerta = velocidadAlertaF;
                tiempoDormir = tiempoDormirF;
                break;
            case EstadoJuego.Dificultad.Normal:
                velocidadPatrulla = velocidadPatrullaN;
                velocidadPersecucion = velocidadPersecucionN;
                velocidadAlerta = velocidadAlertaN;
                tiempoDormir = tiempoDormirN;
                break;
            case EstadoJuego.Dificultad.Dificil:
                velocidadPatrulla = velocidadPatrullaD;
                velocidadPersecucion = velocidadPersecucionD;
                velocidadAlerta = velocidadAlertaD;
                tiempoDormir = tiempoDormirD;
                break;
            case EstadoJuego.Dificultad.Extrema:
                velocidadPatrulla = velocidadPatrullaE;
                velocidadPersecucion = velocidadPersecucionE;
                velocidadAlerta = velocidadAlertaE;
                tiempoDormir = tiempoDormirE;
                break;
            case EstadoJuego.Dificultad.Fantasma:
                velocidadPatrulla = velocidadPatrullaE;
                velocidadPersecucion = velocidadPersecucionE;
                velocidadAlerta = velocidadAlertaE;
                tiempoDormir = tiempoDormirE;
                break;
        }
    }

    public void despertar()
    {
        if (en_reposo)
        {
            activar_estado(EstadoPatrulla);
        }
    }

    public void atacar()
    {
        // No attack while knocked out, while VistaPsicopata does not see the player, once the
        // final door is open, or in ghost mode.
        if (desmayado || !vista_psicopata.lo_ve() || puertaFinal.abierta || EstadoJuego.estadoJuego.modoFantasma)
        {
            return;
        }

        // The player dies first, then the agent stops and animator state 2 plays at normal speed.
        jugador.morir(true);
        detener();
        animator.speed = 1;
        animator.SetInteger("Estado", 2);
        // atacando then blocks new destinations, door resumes, voices and footsteps until
        // resetear_despues_del_ataque clears it.
        atacando = true;
        mirar_a.enabled = true;
        mirar_a.activado = true;

        AudioSource.PlayClipAtPoint(Sonidos.sonidos.psicopata_grito, transform.position, 0.7f);
    }

    public void actualizar_destino(Vector3 destino, PersiguiendoA pa)
    {
        // The vision scale and persiguiendo are updated before the early return below, so they
        // change even when the move itself is refused. Only a Jugador target counts as chasing.
        if (pa == PersiguiendoA.Jugador)
        {
            vista_psicopata.ajustar_escala_de_vision(false);
            persiguiendo = true;
        }
        else if (pa == PersiguiendoA.Objeto)
        {
            vista_psicopata.ajustar_escala_de_vision(false);
            persiguiendo = false;
        }
        else if (pa == PersiguiendoA.PuntoDeDestino)
        {
            vista_psicopata.ajustar_escala_de_vision(true);
            persiguiendo = false;
        }

        // A disabled agent, as during ragdoll, or an immobile or attacking enemy ignores the new
        // destination.
        if (!nav_mesh_agent.isActiveAndEnabled || inmovil || atacando)
        {
            return;
        }

        nav_mesh_agent.destination = destino;
        nav_mesh_agent.isStopped = false;
        destino_actual = destino;
        // Leaving rest here makes a later despertar do nothing.
        en_reposo = false;
    }

    public void detener()
    {
        if (!nav_mesh_agent.isActiveAndEnabled)
        {
            return;
        }
        nav_mesh_agent.isStopped = true;
    }

    public void reaunudar()
    {
        if (!nav_mesh_agent.isActiveAndEnabled)
        {
            return;
        }
        nav_mesh_agent.isStopped = false;
    }

    public bool en_destino()
    {
        if (!nav_mesh_agent.isActiveAndEnabled)
        {
            return false;
        }

        // pathPending is checked because remainingDistance is not reliable while a path is still
        // being computed, so a destination just set is not reported as reached.
        return nav_mesh_agent.remainingDistance <= nav_mesh_agent.stoppingDistance && !nav_mesh_agent.pathPending;
    }

    /// <summary>
    /// Disables the previous state before enabling the new one, so the states switched here are
    /// never both on. Passing the current state disables it and enables it again.
    /// </summary>
    public void activar_estado(MonoBehaviour estado)
    {
        if (estado_actual != null)
        {
            estado_actual.enabled = false;
        }

        estado_actual = estado;
        estado_actual.enabled = true;
    }

    public void ColliderModoFantasmaActivado(bool estado)
    {
        // The player-overlap flag wins over the requested state.
        if (forzarColliderTriggerModoFantasma)
        {
            colliderModoFantasma.enabled = false;
        }
        else
        {
            colliderModoFantasma.enabled = estado;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Puerta"))
        {
            abrir_puerta(other);
        }
    }

    /// <summary>
    /// Stay and Exit together keep the flag true exactly while a "Jugador" collider overlaps this
    /// trigger.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            forzarColliderTriggerModoFantasma = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            forzarColliderTriggerModoFantasma = false;
        }
    }

    private void suspender_destino()
    {
        if (!nav_mesh_agent.isActiveAndEnabled)
        {
            return;
        }

        // Stops the agent, saves the animator speed and plays state 1 at 1.8 while the door opens.
        detener();
        velocidad_anterior = animator.speed;
        animator.speed = 1.8f;
        animator.SetInteger("Estado", 1);
    }

    private void continuar_hacia_destino()
    {
        // If an attack began during the pause, the resume is dropped so the attack is not
        // interrupted.
        if (!nav_mesh_agent.isActiveAndEnabled || atacando)
        {
            return;
        }

        reaunudar();
        animator.speed = velocidad_anterior;
        animator.SetInteger("Estado", 0);
    }

    private void abrir_puerta(Collider other)
    {
        var puerta = other.gameObject.GetComponent<Puerta>();

        // Only closed doors cause a pause. The wait is speed × 0.4 seconds, so a speed of 3 waits
        // 1.2 seconds and faster agents wait longer.
        if (!puerta.esta_abierta)
        {
            puerta.accion_general();
            suspender_destino();
            tiempo_en_abrir_puertas = nav_mesh_agent.speed * 0.4f;
            Invoke("continuar_hacia_destino", tiempo_en_abrir_puertas);
        }
    }

    /// <summary>
    /// Only Patrulla and Persecucion set speeds; Alerta leaves them unchanged. The animator plays
    /// at 1.23 times the agent speed, so 2 gives 2.46.
    /// </summary>
    public void inicializar_estado(Modo estado)
    {
        switch (estado)
        {
            case Modo.Patrulla:
                nav_mesh_agent.speed = velocidadPatrulla;
                animator.speed = velocidadPatrulla * 1.23f;
                break;
            case Modo.Persecucion:
                nav_mesh_agent.speed = velocidadPersecucion;
                animator.speed = velocidadPersecucion * 1.23f;
                break;
        }
    }

    public void nuevo_ruido(Transform tf, bool forzar = false)
    {
        // A noise within stopping distance of the current destination is ignored unless forced.
        // For example, with a stopping distance of 1, a noise 0.5 away does nothing. An accepted
        // noise targets an Objeto, which clears persiguiendo and switches to the persecution
        // state.
        if (Vector3.Distance(destino_actual, tf.position) > nav_mesh_agent.stoppingDistance || forzar)
        {
            if (!inmovil  && !atacando)
            {
                actualizar_destino(tf.position, PersiguiendoA.Objeto);
                activar_estado(EstadoPersecucion);
            }
        }
    }

    /// <summary>
    /// True turns off the animator and agent, so the movement methods return early, enables
    /// dragging and switches every Hueso. False reverses all of this. The agitation effect goes off
    /// either way.
    /// </summary>
    public void ragdoll(bool estado)
    {
        agitacion.activada = false;
        animator.enabled = !estado;
        nav_mesh_agent.enabled = !estado;
        desmayado = estado;
        drag_rigidbody.enabled = estado;

        for (int i = 0; i < huesos.Length; i++)
        {
            huesos[i].ragdoll(estado);
        }

        if (estado)
        {
            // Only knocking it out starts the recovery timer; ragdoll(false) is what the timer
            // itself calls at the end.
            StartCoroutine(resetear_desmayo());
        }
    }

    public IEnumerator resetear_desmayo()
    {
        float tiempo = 3f;

        // The whole knockout lasts tiempoDormir seconds, and the fade takes the last 3. For
        // example, with 10 it waits 7, fades for 3, then revives.
        yield return new WaitForSeconds(tiempoDormir - tiempo);

        StartCoroutine(Desaparecer());

        yield return new WaitForSeconds(tiempo);

        // ragdoll(false) re-enables the agent before Warp moves it to the patrol point farthest
        // from the player.
        ragdoll(false);
        resetear_posicion(obtener_punto_mas_lejano());
        transform.rotation = Quaternion.Euler(Vector3.zero);
        mirar_a.enabled = false;
        mirar_a.activado = false;
    }

    public void resetear_posicion(Vector3 posicion)
    {
        nav_mesh_agent.Warp(posicion);
    }

    public void resetear_despues_del_ataque()
    {
        // Re-enters rest and then calls despertar at once, so patrol restarts immediately instead
        // of after a delay.
        reaunudar();
        en_reposo = true;
        despertar();
        atacando = false;
        mirar_a.enabled = false;
        mirar_a.activado = false;
        inmovil = false;
    }

    private float tiempo_entre_pasos()
    {
        // A base of 0.8 at speed 4 gives a step every 0.2 seconds. The patrol speed is used
        // whenever the persecution state is not enabled, and a zero speed makes the interval
        // infinite, so no steps sound.
        return EstadoPersecucion.isActiveAndEnabled ? tiempoEntrePasos / velocidadPersecucion : tiempoEntrePasos / velocidadPatrulla;
    }

    private void Update()
    {
        // Steps sound only while it moves freely: not attacking, knocked out, resting or in the
        // alert state.
        if (!atacando && !desmayado && !en_reposo && !EstadoAlerta.isActiveAndEnabled)
        {
            if (tiempo_entre_pasos() < Time.time - ultimoPaso)
            {
                pasos.PlayFootstepSounds(fuentePasos);
                ultimoPaso = Time.time;
            }
        }
          
        // The drag sound plays while this body is being dragged and the player moves by joystick
        // or controller, and stops otherwise.
        if (drag_rigidbody.esta_arrastrando && (joystick.enMovmiento || controlador.enMovimiento))
        {
            if (!fuenteExtra.isPlaying)
            {
                fuenteExtra.Play();
            }
        }
        else
        {
            fuenteExtra.Stop();
        }
    }

    private Vector3 obtener_punto_mas_lejano()
    {
        // Reads the patrol points from EstadoPatrulla and starts from the first one, so at least
        // one point is needed. Ties keep the earlier point.
        Transform[] puntos = GetComponent<EstadoPatrulla>().puntos_de_camino;
        Vector3 punto = puntos[0].position;

        for (int i = 0; i < puntos.Length; i++)
        {
            if (Vector3.Distance(jugador.transform.position, puntos[i].position) > Vector3.Distance(jugador.transform.position, punto))
            {
                punto = puntos[i].position;
            }
        }
        return punto;
    }

    public RaycastHit raycast_hit(Vector3 punto , LayerMask layer)
    {
        RaycastHit hit;

        // Casts from the eyes to punto on the given layers; when nothing is hit, the default
        // RaycastHit is returned.
        Physics.Linecast(ojos.position, punto , out hit, layer);
        return hit;
    }

    public string SuperficieTag()
    {
        // Casts from the eyes to 2 units below the root on the "PisoAgente" layer and returns the
        // tag of the surface hit.
        return raycast_hit(transform.position + new Vector3(0, -2, 0), LayerMask.GetMask("PisoAgente")).transform.tag;
    }

    private IEnumerator Desaparecer()
    {
        mesh_psicopata.material = psicopata_transparente;
        mesh_cuchillo.material = psicopata_transparente;
        mesh_gancho.material = psicopata_transparente;


        // The transparent material is shared, so its colour is reset to opaque white at the start
        // of each fade.
        psicopata_transparente.color = Color.white;

        float tiempoInicial = Time.time;
        float tiempoLerp = 3;
        float tiempoFinal = tiempoInicial + tiempoLerp;

        while (Time.time < tiempoFinal)
        {
            // Alpha falls linearly from 1 to 0 over 3 seconds, stepping each fixed update; 1.5
            // seconds in it is 0.5.
            float tiempoTranscurrido = (Time.time - tiempoInicial) / tiempoLerp;
            psicopata_transparente.color = new Color(1,1,1, Mathf.Lerp(1,0,tiempoTranscurrido));
            mesh_psicopata.material = psicopata_transparente;
            mesh_cuchillo.material = psicopata_transparente;
            mesh_gancho.material = psicopata_transparente;

            yield return new WaitForFixedUpdate();

        }

        // The diffuse material is restored after the fade, before ragdoll(false) revives the body.
        mesh_psicopata.material = psicopata_difuso;
        mesh_cuchillo.material = psicopata_difuso;
        mesh_gancho.material = psicopata_difuso;

    }
}
