/*
 * Builds each scene in code. Registrar gives Motor one builder per scene name, and each builder
 * creates named GameObjects, adds components with C and fills the fields those scripts read. The
 * small helpers stack: Obj makes and places an object, Capa sets layer and tag, and Caja adds a
 * box collider. Elemento, Zona and Item combine them into solid props, trigger areas and physical
 * pickups. Menu and Casa first clear and then refill al_cambiar and botones, which Anfitrion's
 * elegir and llamar commands consult. Casa builds the floor, the player with its camera and hand
 * chain, the UI and the killer, then calls Objetos, Zonas and Ayudantes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: one plain builder per scene the scripts load, making one object
/// per script with the children, components and fields it reads. Art and sound are blank
/// placeholders; names are ones a player can type.
/// </summary>
public static partial class Escenas
{
    /// <summary>What each UI control of the scene calls when its value changes.</summary>
    public static readonly Dictionary<string, Action> al_cambiar = new Dictionary<string, Action>();
    /// <summary>The methods the scene's buttons and events are wired to, as "OBJ METODO".</summary>
    public static readonly HashSet<string> botones = new HashSet<string>();

    /// <summary>
    /// These are the names Motor.CargarEscena takes. Anfitrion.Iniciar loads EscenaMenu.
    /// </summary>
    public static void Registrar()
    {
        Motor.RegistrarEscena("EscenaMenu", Menu);
        Motor.RegistrarEscena("EscenaPatio", Patio);
        Motor.RegistrarEscena("EscenaJuego", Casa);
        Motor.RegistrarEscena("EscenaSalida", Salida);
    }

    static GameObject Obj(string nombre, float x = 0, float y = 0, float z = 0, Transform padre = null, bool activo = true)
    {
        GameObject g = new GameObject(nombre);
        // The parent is set before the position, so x, y and z are local to padre, or world
        // coordinates when there is none.
        if (padre != null) g.transform.parent = padre;
        g.transform.localPosition = new Vector3(x, y, z);
        // With activo false the object becomes inactive, and components can still be added to it
        // afterwards.
        g.SetActive(activo);
        return g;
    }

    static T C<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

    static void Botones(GameObject g, params string[] metodos)
    {
        // A key joins the object name and the method with one space, for example "Menu Jugar", the
        // form Anfitrion.Llamar checks. The set ignores duplicates.
        foreach (string m in metodos) botones.Add(g.name + " " + m);
    }

    static void Opciones(Dropdown d, params string[] textos)
    {
        // Options are appended in order, so an option's index is its position: in Dificultad, 0 is
        // Extrema and 4 is Fantasma.
        foreach (string t in textos) d.options.Add(new Dropdown.OptionData(t));
    }

    static BoxCollider Caja(GameObject g, float x, float y, float z, bool trigger = false)
    {
        // Each call adds a new collider, so two calls leave two boxes on one object.
        BoxCollider b = C<BoxCollider>(g);
        b.size = new Vector3(x, y, z);
        b.isTrigger = trigger;
        return b;
    }

    static GameObject Capa(GameObject g, string capa, string tag = null)
    {
        g.layer = LayerMask.NameToLayer(capa);
        // Without a tag argument the object's tag is left unchanged.
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>A trigger zone the player walks into; rays pass through it.</summary>
    static GameObject Zona(string nombre, float x, float y, float z, float tam, Transform padre = null)
    {
        // Rays ignore this layer. The box is tam wide and deep and 2 high, so tam 3 gives 3 by 2
        // by 3.
        GameObject g = Capa(Obj(nombre, x, y, z, padre), "Ignore Raycast");
        Caja(g, tam, 2, tam, true);
        return g;
    }

    static GameObject Elemento(string nombre, float x, float y, float z, float tam = 0.3f, Transform padre = null)
    {
        // A solid cube on the Elemento layer, tam on each side, 0.3 by default.
        GameObject g = Capa(Obj(nombre, x, y, z, padre), "Elemento");
        Caja(g, tam, tam, tam);
        return g;
    }

    static T Item<T>(string nombre, float x, float z, Transform padre = null) where T : Objeto, new()
    {
        // Every item starts 1.2 up and 0.3 wide, with a non-kinematic Rigidbody added before the T
        // script.
        GameObject g = Elemento(nombre, x, 1.2f, z, 0.3f, padre);
        C<Rigidbody>(g);
        return C<T>(g);
    }

    static Animator Animado(GameObject g) => C<Animator>(g);

    static AudioSource Fuente(GameObject g, string clip = null, bool bucle = false)
    {
        AudioSource f = C<AudioSource>(g);
        // A clip is made only when a name is given, otherwise the source has none.
        if (clip != null) f.clip = new AudioClip(clip);
        f.loop = bucle;
        return f;
    }

    /// <summary>A blank clip for every clip field of the script.</summary>
    static void Clips(object o)
    {
        // The script's public fields are checked by type: a field named puerta of type AudioClip[]
        // would get clips puerta_1 and puerta_2.
        foreach (var f in o.GetType().GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(o, new AudioClip(f.Name));
            else if (f.FieldType == typeof(AudioClip[])) f.SetValue(o, new[] { new AudioClip(f.Name + "_1"), new AudioClip(f.Name + "_2") });
        }
    }

    static void Menu()
    {
        // The tables are static and outlive a scene, so the menu empties them before filling its
        // own. Patio and Salida don't clear them.
        al_cambiar.Clear();
        botones.Clear();
        Clips(C<Sonidos>(Obj("Sonidos")));
        C<EstadoJuego>(Obj("EstadoJuego"));
        C<AdministradorCodigo>(Obj("AdministradorCodigo"));
        C<ManagerIdioma>(Obj("ManagerIdioma"));
        C<Publicidad>(Obj("Publicidad"));
        C<IAPManager>(Obj("IAPManager"));
        C<FP_CameraLook>(Obj("CamaraMenu"));

        GameObject g = Obj("Menu");
        EstadoMenu menu = C<EstadoMenu>(g);
        Fuente(g);
        // Only these methods of Menu can be reached by llamar.
        Botones(g, "Jugar", "ActivarCarpeta", "ActivarOpciones", "DesactivarOpciones", "ActivarCodigoCartel", "DesactivarCodigoCartel",
                "ActivarOpcionesDePrivacidad", "AceptarAnunciosPersonalizados", "RechazarAnunciosPersonalizados",
                "AbrirOpcionesDePrivacidadEnElNavegador", "selector_de_dificultad_desplegado");
        menu.dificultadCheck = C<Dropdown>(Obj("Dificultad"));
        Opciones(menu.dificultadCheck, "Extrema", "Dificil", "Normal", "Facil", "Fantasma");
        // Index 1, Dificil, is the starting difficulty.
        menu.dificultadCheck.value = 1;
        menu.bloqueosAdicionalesCheck = C<Toggle>(Obj("BloqueosAdicionales"));
        menu.cargando = Obj("Cargando", activo: false);
        menu.carpeta = Obj("Carpeta", activo: false);
        menu.opciones = Obj("Opciones", activo: false);
        menu.opcionesDePrivacidad = Obj("Privacidad", activo: false);
        menu.codigoCartel = Obj("CodigoCartel", activo: false);
        menu.publicidadBoton = Obj("EliminarAnuncios");
        C<EliminarAnuncios>(menu.publicidadBoton);
        // Elegir on Dificultad runs this after it sets the value, and the key is the object's
        // name.
        al_cambiar["Dificultad"] = menu.selector_de_dificultad_seleccionado;

        GameObject idioma = Obj("Idioma");
        Opciones(C<Dropdown>(idioma), "Español", "English", "Português");
        IdiomaSeleccion seleccion = C<IdiomaSeleccion>(idioma);
        al_cambiar["Idioma"] = seleccion.CambiarIdioma;

        // The slider lies under the Opciones panel, which starts inactive, so elegir refuses it
        // until that panel is shown.
        GameObject s = Obj("Sensibilidad", padre: menu.opciones.transform);
        C<Slider>(s);
        Sensibilidad sensibilidad = C<Sensibilidad>(s);
        al_cambiar["Sensibilidad"] = sensibilidad.AsignarValor;

        GameObject tv = Obj("TVCanvas");
        C<TVCanvasControl>(tv)._tv = C<TV_Effect>(Obj("TV"));
        Botones(tv, "Resolution");
        GameObject musica = Obj("Musica");
        Botones(musica, "DesvanecerMusica");
        C<Musica>(musica).fuente = Fuente(musica, "musica_menu", true);
        // GetComponent returns the source that Fuente just added, the only AudioSource on this
        // object.
        musica.GetComponent<AudioSource>().playOnAwake = true;
    }

    static void Patio()
    {
        Exterior exterior = C<Exterior>(Obj("Exterior"));
        // The loader starts inactive with an Animator, and only Exterior's SaltarAnimacion is
        // callable in this scene.
        exterior.cargador = Obj("Cargador", activo: false);
        Animado(exterior.cargador);
        exterior.botonSaltar = Obj("BotonSaltar");
        Botones(exterior.gameObject, "SaltarAnimacion");
    }

    static void Salida()
    {
        UI_Canvas ui = C<UI_Canvas>(Obj("UI"));
        // The end sign starts hidden under the UI object.
        ui.cartel_fin = Obj("CartelFin", padre: ui.transform, activo: false);
        GameObject g = Obj("EstadoEscenaSalida");
        Fuente(g);
        EstadoEscenaSalida salida = C<EstadoEscenaSalida>(g);
        salida.camara = Obj("CamaraSalida");
        Animado(salida.camara);
    }

    /// <summary>
    /// Order matters: the hand objects become children of Manos in this order, and Objetos reads
    /// child 0 as the bambu hand.
    /// </summary>
    static readonly string[] manos = { "Bambu", "Martillo", "Pinza", "Codigo", "LlaveOxidada", "LlaveRoja", "LlaveAzul", "Tenaza",
                                       "CajaDeMadera", "Escopeta", "Agarrar", "Soplete", "Mujer", "Botella1", "Botella2", "Botella3" };

    static void Casa()
    {
        al_cambiar.Clear();
        botones.Clear();
        // Sonidos gets a blank clip for each clip field before any other script is added.
        Clips(C<Sonidos>(Obj("Sonidos")));
        EstadoEscena estado = C<EstadoEscena>(Obj("EstadoEscena"));
        C<Cartera>(Obj("Cartera"));
        C<Vista>(Obj("Vista"));

        // Floors and walls.
        GameObject piso = Capa(Obj("Piso", 0, -0.1f, 0), "PisoAgente", "Piso");
        // A 100 by 100 slab, 0.2 thick at y -0.1, so its top is at y 0, on the layer Ir casts
        // against.
        piso.transform.localScale = new Vector3(100, 0.2f, 100);
        C<BoxCollider>(piso);
        Pared("ParedNorte", 0, 2, 50, 100, 4, 1);
        Pared("ParedRadio", -18, 1.5f, -12, 24, 3, 0.2f);

        // The player and the camera chain Jugador reads.
        GameObject jugador = Capa(Obj("Jugador", 0, 1, -10), "Jugador", "Jugador");
        // The player's box is a trigger, 0.6 by 2.2 by 0.6.
        Caja(jugador, 0.6f, 2.2f, 0.6f, true);
        C<FP_Controller>(jugador);
        C<FP_CameraLook>(jugador);
        Jugador j = C<Jugador>(jugador);
        j.iniciar_en = Jugador.IniciarEn.EncerradoEnLaSala;
        j.posicion_encerrado = new Vector3(-20, 1, -30);
        j.paquete_animacion_final = Obj("FinalPerdido", activo: false);
        // The head sits 0.6 above the player's origin. The chain runs from the head to
        // CamaraAnimada to Camara, with Agitacion and Manos under the camera.
        GameObject cabeza = Obj("CabezaJugador", 0, 0.6f, 0, jugador.transform);
        GameObject camaraAnimada = Obj("CamaraAnimada", padre: cabeza.transform);
        Animado(camaraAnimada);
        Mirar_A mirarCamara = C<Mirar_A>(camaraAnimada);
        mirarCamara.tipo = Mirar_A.Tipo.Suave;
        // This look-at starts disabled, and its target is set below once the killer exists.
        mirarCamara.enabled = false;
        GameObject camara = Obj("Camara", padre: camaraAnimada.transform);
        // Anfitrion finds the player's camera through this Camara component.
        C<Camara>(camara);
        C<Camera>(camara);
        Fuente(camara);
        C<AudioListener>(camara);
        C<Parpadeo>(camara);
        GameObject agitacion = Obj("Agitacion", padre: camara.transform);
        Fuente(agitacion, "agitacion", true);
        C<Agitacion>(agitacion);
        GameObject manosEnCamara = Obj("Manos", 0, 0, 0.4f, camara.transform);
        C<ObjetosEnMano>(manosEnCamara);
        foreach (string m in manos) Animado(Obj("Mano" + m, padre: manosEnCamara.transform));

        Interfaz(estado);

        // The killer: agent, states, bones, vision zone, waypoints and basement point.
        Psicopata p = CrearPsicopata(out Transform[] puntos);
        mirarCamara.objetivo = p.ojos;
        // The killer's look-at aims at the player's head, and the camera's look-at aims at the
        // killer's eyes.
        p.GetComponent<Mirar_A>().objetivo = cabeza.transform;

        CamaraFinal final = C<CamaraFinal>(Obj("CamaraFinal", 0, 1.6f, -22));
        Animator cine = Animado(final.gameObject);
        // The end cinematic's animator starts disabled. Its clip Cinematica_1 calls
        // activar_pantalla_negra at 3 and cambiar_de_escena at 4.
        cine.enabled = false;
        cine.AgregarEvento("Cinematica_1", 3f, "activar_pantalla_negra");
        cine.AgregarEvento("Cinematica_1", 4f, "cambiar_de_escena");
        GameObject puertaFinal = Capa(Obj("PuertaFinal", 20, 1, 0), "Elemento");
        Caja(puertaFinal, 1, 2, 0.2f);
        Animado(puertaFinal);
        C<PuertaFinal>(puertaFinal);

        // Objetos runs after the hands and CamaraAnimada exist, since it reads the first hand and
        // looks that camera up by name.
        Objetos(estado, manosEnCamara.transform);
        Zonas(p);
        Ayudantes(jugador.transform, p.transform);
    }

    /// <summary>
    /// Delegates to Motor.Objeto. Because this method is named Objeto, the type Objeto is written
    /// global::Objeto in this class.
    /// </summary>
    static GameObject Objeto(string nombre) => Motor.Objeto(nombre);

    static void Pared(string nombre, float x, float y, float z, float sx, float sy, float sz)
    {
        GameObject g = Capa(Obj(nombre, x, y, z), "Estatico");
        g.transform.localScale = new Vector3(sx, sy, sz);
        C<BoxCollider>(g);
    }

    static void Interfaz(EstadoEscena estado)
    {
        UI_Canvas ui = C<UI_Canvas>(Obj("UI"));
        Transform t = ui.transform;
        // Anfitrion's ir command needs this joystick active in the hierarchy, and it starts
        // active.
        ui.joystick = Obj("Joystick", padre: t);
        C<FP_Joystick>(ui.joystick);
        ui.agacharse = Obj("BotonAgacharse", padre: t);
        Agacharse agacharse = C<Agacharse>(ui.agacharse);
        agacharse.iconos = new[] { new Sprite { name = "agachado" }, new Sprite { name = "de_pie" } };
        ui.configuracion = Obj("Configuracion", padre: t);
        GameObject s = Obj("SensibilidadJuego", padre: ui.configuracion.transform);
        C<Slider>(s);
        // The in-game sensitivity slider lives under Configuracion and has its own handler key.
        al_cambiar["SensibilidadJuego"] = C<Sensibilidad>(s).AsignarValor;
        // These overlays all start hidden.
        ui.parpado = Obj("Parpado", padre: t, activo: false);
        Animado(ui.parpado);
        ui.hora = Obj("Hora", padre: t, activo: false);
        ui.sangre = Obj("Sangre", padre: t, activo: false);
        ui.sangreEstatica = Obj("SangreEstatica", padre: t, activo: false);
        ui.game_over = Obj("GameOver", padre: t, activo: false);
        ui.desvanecer = Obj("Desvanecer", padre: t, activo: false);
        ui.pantalla_negra = Obj("PantallaNegra", padre: t, activo: false);
        ui.cartel_fin = Obj("CartelFin", padre: t, activo: false);
        GameObject aviso = Obj("AvisoDespierte", padre: t);
        C<AvisoPsicopataDespierte>(aviso).aviso = Obj("Aviso", padre: aviso.transform, activo: false);

        Controlador c = C<Controlador>(Obj("BotonAccion", padre: t));
        c.imagenPrincipal = C<Image>(Obj("IconoAccion", padre: t));
        c.imagenInferior = C<Image>(Obj("IconoMano", padre: t));
        c.imagenSuperiorIzquierda = C<Image>(Obj("IconoAgacharse", padre: t));
        // Four icon sprites, in this order.
        c.iconos = new[] { new Sprite { name = "Agarrar" }, new Sprite { name = "Romper" }, new Sprite { name = "Cortar" }, new Sprite { name = "Disparar" } };
        C<DejarCaer>(Obj("BotonSoltar", padre: t));
        C<Disparar>(Obj("BotonDisparar", padre: t));
        // The two DesactivarElementos objects differ only in tipo.
        C<DesactivarElementos>(Obj("RenderAlternar", padre: t)).tipo = DesactivarElementos.Tipo.Tipo1;
        C<DesactivarElementos>(Obj("RenderSinMateriales", padre: t)).tipo = DesactivarElementos.Tipo.Tipo2;
    }

    static Psicopata CrearPsicopata(out Transform[] puntos)
    {
        // The killer starts at (0, 0, 30), near its four waypoints, which form a 20 by 15
        // rectangle from z 25 to z 40.
        GameObject g = Capa(Obj("Psicopata", 0, 0, 30), "Psicopata");
        NavMeshAgent agente = C<NavMeshAgent>(g);
        agente.stoppingDistance = 0.5f;
        puntos = new[] { Obj("Punto1", -10, 0, 25).transform, Obj("Punto2", 10, 0, 25).transform,
                         Obj("Punto3", 10, 0, 40).transform, Obj("Punto4", -10, 0, 40).transform };
        EstadoPatrulla patrulla = C<EstadoPatrulla>(g);
        patrulla.puntos_de_camino = puntos;
        // All three state scripts start disabled, so Anfitrion.EstadoPsicopata reads dormido
        // unless desmayado or atacando is set.
        patrulla.enabled = false;
        C<EstadoAlerta>(g).enabled = false;
        C<EstadoPersecucion>(g).enabled = false;
        Animado(g);
        C<DragRigidbody>(g).enabled = false;
        Mirar_A mirar = C<Mirar_A>(g);
        mirar.tipo = Mirar_A.Tipo.Suave;
        mirar.eje = Mirar_A.Eje.Y;
        mirar.enabled = false;
        C<Pasos>(g).pasos = new[] { new AudioClip("paso") };
        // A solid box one unit up starts disabled, and the capsule added next is a trigger.
        BoxCollider fantasma = Caja(g, 0.6f, 2, 0.6f);
        fantasma.center = new Vector3(0, 1, 0);
        fantasma.enabled = false;
        C<CapsuleCollider>(g).isTrigger = true;

        Psicopata p = C<Psicopata>(g);
        // Four sets of settings: going down through the F, N, D and E lines, patrol and chase
        // speeds rise while alert speed and sleep time fall.
        p.velocidadPatrullaF = 1.2f; p.velocidadPersecucionF = 3f; p.velocidadAlertaF = 0.8f; p.tiempoDormirF = 10f;
        p.velocidadPatrullaN = 1.5f; p.velocidadPersecucionN = 3.5f; p.velocidadAlertaN = 0.6f; p.tiempoDormirN = 8f;
        p.velocidadPatrullaD = 1.8f; p.velocidadPersecucionD = 4f; p.velocidadAlertaD = 0.5f; p.tiempoDormirD = 6f;
        p.velocidadPatrullaE = 2.2f; p.velocidadPersecucionE = 4.5f; p.velocidadAlertaE = 0.4f; p.tiempoDormirE = 5f;
        p.ojos = Obj("Ojos", 0, 1.7f, 0.2f, g.transform).transform;
        p.psicopata_difuso = new Material("psicopata_difuso");
        p.psicopata_transparente = new Material("psicopata_transparente");
        p.voces = new[] { new AudioClip("voz_1"), new AudioClip("voz_2") };
        p.fuenteVoz = Fuente(Obj("Voz", padre: g.transform));
        p.fuenteExtra = Fuente(Obj("Arrastre", padre: g.transform), "arrastrar_cuerpo");
        p.fuentePasos = Fuente(Obj("FuentePasos", padre: g.transform));
        p.mesh_psicopata = C<SkinnedMeshRenderer>(Obj("Cuerpo", padre: g.transform));
        p.mesh_cuchillo = C<MeshRenderer>(Obj("Cuchillo", padre: g.transform));
        p.mesh_gancho = C<MeshRenderer>(Obj("GanchoMano", padre: g.transform));
        // The body starts with the diffuse material.
        p.mesh_psicopata.material = p.psicopata_difuso;
        p.punto_sotano = Obj("Sotano", -30, 0, 30).transform;

        // Three bones at heights 1.6, 1.1 and 0.5, from head to leg.
        CrearHueso("Cabeza", 1.6f, 0.35f, g.transform);
        CrearHueso("Torso", 1.1f, 0.5f, g.transform);
        CrearHueso("Pierna", 0.5f, 0.35f, g.transform);

        // The vision zone: a box ahead of the eyes, widened through its parent.
        GameObject ancho = Obj("Vision", 0, 1, 4, g.transform);
        // Scales multiply down the chain, so the 1.35 by 2 by 8 view object under this parent, 4
        // wide, is scaled to 5.4 by 2 by 8 overall.
        ancho.transform.localScale = new Vector3(4, 1, 1);
        GameObject vista = Capa(Obj("VistaPsicopata", padre: ancho.transform), "Ignore Raycast");
        vista.transform.localScale = new Vector3(1.35f, 2, 8);
        C<MeshCollider>(vista).isTrigger = true;
        CapsuleCollider capsula = C<CapsuleCollider>(vista);
        capsula.isTrigger = true;
        // The capsule trigger starts disabled, which leaves the mesh trigger active.
        capsula.enabled = false;
        C<VistaPsicopata>(vista);
        return p;
    }

    static void CrearHueso(string nombre, float y, float tam, Transform padre)
    {
        // Each bone is a kinematic box on the Hueso layer with the Hueso tag, and its type is set
        // to Agarrable.
        GameObject g = Capa(Obj(nombre, 0, y, 0, padre), "Hueso", "Hueso");
        Caja(g, tam, tam, tam);
        C<Rigidbody>(g).isKinematic = true;
        C<DispararRigidbody>(g);
        C<Hueso>(g).tipo = global::Hueso.Tipo.Agarrable;
    }
}
