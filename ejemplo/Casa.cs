/*
 * Fills the game scene with its props, hazards and helper objects, using the shared helpers in
 * Escenas. Objetos places each prop at an (x, z) grid point, gives the puzzle scripts references
 * to one another and stores the ones EstadoEscena needs in its fields. Zonas adds trigger areas,
 * the collapsing floor and the floor optimiser. Ayudantes adds follow, look-at and animation-event
 * scripts. Casa calls them in that order once the player, its hand objects and the killer exist,
 * because Objetos reads the hands and looks up CamaraAnimada by name.
 */
using UnityEngine;

/// <summary>
/// The house's items, locks, puzzles, zones and helpers, laid out in rows the player can walk to.
/// Lock objects without a script of their own are hooks (Gancho), undone by a shot.
/// </summary>
public static partial class Escenas
{
    /// <summary>
    /// manos is the camera's hand holder. Its children follow the order of the manos name list, so
    /// child 0 is the bambu hand.
    /// </summary>
    static void Objetos(EstadoEscena estado, Transform manos)
    {
        // Row z=0 and z=4: the two copies of each tool group, one shown at random.
        estado.martillos = new[] { Item<Martillo>("Martillo", -12, 0).gameObject, Item<Martillo>("Martillo", -12, 4).gameObject };
        estado.pinzas = new[] { Item<Pinza>("Pinza", -9, 0).gameObject, Item<Pinza>("Pinza", -9, 4).gameObject };
        estado.tenazas = new[] { Item<Tenaza>("Tenaza", -6, 0).gameObject, Item<Tenaza>("Tenaza", -6, 4).gameObject };
        estado.codigos = new[] { Item<Codigo>("Codigo", -3, 0).gameObject, Item<Codigo>("Codigo", -3, 4).gameObject };
        estado.llavesOxidadas = new[] { Item<LlaveOxidada>("LlaveOxidada", 0, 0).gameObject, Item<LlaveOxidada>("LlaveOxidada", 0, 4).gameObject };
        // A shell for each hook the hardest setting shows, and one to spare for the killer.
        Item<Cartucho>("Cartucho", 3, 0);
        // Four more shells along z 4, five in all.
        foreach (float x in new[] { 3f, 6f, 9f, 12f }) Item<Cartucho>("Cartucho", x, 4);
        Botella botella = Item<Botella>("Botella3", 6, 0);
        botella.tipo = Botella.Tipo.Tipo_3;
        // global:: reaches the type Objeto because this class also has a method named Objeto. The
        // same holds for Tirador, Puerta and Gancho below.
        botella.sonidoAlCaer = global::Objeto.SonidoAlCaer.Vidrio;
        // The blowtorch is a bare Elemento, without the Rigidbody and script an Item gets.
        estado.soplete = Elemento("Soplete", 12, 1.2f, 0);
        C<Vestimenta>(Elemento("Vestimenta", -12, 1.2f, -13));

        // Row z=8: painting and shotgun, mirror and blowpipe, safe and red key, chest and box, vise.
        GameObject cuadro = Elemento("Cuadro", -12, 1.5f, 8, 1);
        // Both the whole painting and the broken one start active under the frame.
        Obj("CuadroSano", padre: cuadro.transform);
        Obj("CuadroRoto", padre: cuadro.transform);
        Escopeta escopeta = Item<Escopeta>("Escopeta", -9, 8);
        // The shotgun holds the frame's Cuadro script, which is added here.
        escopeta.cuadro = C<Cuadro>(cuadro);

        GameObject espejo = Elemento("Espejo", -6, 1.5f, 8, 1);
        Espejo e = C<Espejo>(espejo);
        e.vidrios = new[] { Vidrio("Vidrio1", espejo.transform), Vidrio("Vidrio2", espejo.transform) };
        Bambu bambu = Item<Bambu>("Bambu", -3, 8);
        bambu.espejo = e;
        // The bambu in hand also needs the mirror. GetChild(0) is ManoBambu because Casa creates
        // the hands in the order of the manos list, which starts with Bambu.
        Bambu bambuEnMano = C<Bambu>(manos.GetChild(0).gameObject);
        bambuEnMano.espejo = e;
        GameObject dardo = Elemento("Dardo", 0, 1.2f, 8, 0.2f);
        C<Rigidbody>(dardo);
        // The dart points at the bambu in hand, not the one on the floor.
        C<Dardo>(dardo).bambu = bambuEnMano;

        // Fuerte, BaulAnimado, Fusibles and Cortador share one pattern: an animated parent with
        // the interactive Elemento at its local origin.
        GameObject fuerte = Obj("Fuerte", 3, 1.2f, 8);
        Animado(fuerte);
        CajaFuerte caja = C<CajaFuerte>(Elemento("CajaFuerte", 0, 0, 0, 0.6f, fuerte.transform));
        caja.espejo = e;
        // The key sits at (3, 1.2, 8.5), half a unit behind the safe.
        estado.llaveRoja = Item<LlaveRoja>("LlaveRoja", 3, 8.5f).gameObject;
        estado.llaveRoja.GetComponent<LlaveRoja>().caja_fuerte = caja;

        GameObject baulAnimado = Obj("BaulAnimado", 6, 0.5f, 8);
        Animado(baulAnimado);
        Baul baul = C<Baul>(Elemento("Baul", 0, 0, 0, 1, baulAnimado.transform));
        CajaDeMadera madera = Item<CajaDeMadera>("CajaDeMadera", 6, 8.6f);
        madera.baul = baul;
        madera.trozos = new[] { Vidrio("Trozo1", madera.transform), Vidrio("Trozo2", madera.transform) };
        // box_colliders follow trozos by index, and each entry is the BoxCollider that Vidrio
        // added.
        madera.box_colliders = new[] { madera.trozos[0].GetComponent<BoxCollider>(), madera.trozos[1].GetComponent<BoxCollider>() };
        estado.cajaDeMadera = madera.gameObject;

        GameObject morza = Elemento("Morza", 9, 1, 8, 0.8f);
        Animado(morza);
        // Item puts the key at local (0, 1.2, 0.5) under the vise, and the next line moves it to
        // (0, 0.55, 0).
        estado.llaveAzul = Item<LlaveAzul>("LlaveAzul", 0, 0.5f, morza.transform).gameObject;
        estado.llaveAzul.transform.localPosition = new Vector3(0, 0.55f, 0);
        Morza m = C<Morza>(morza);
        m.caja_de_madera = madera;
        m.caja_posicion = new Vector3(0, 0.6f, 0);

        GameObject candado = Elemento("TrabaLlaveAzul", 12, 1.2f, 8, 0.4f);
        // C returns the new Rigidbody, so the padlock's body is made kinematic in the same line.
        C<Rigidbody>(candado).isKinematic = true;
        C<TrabaLlaveAzul>(candado).candado = Vidrio("Candado", candado.transform);
        estado.candadoAzul = candado;

        // Row z=12: heater, surveillance camera, fuse box with its unstable object, electric lock, power cutter.
        GameObject calefon = Elemento("Calefon", -12, 1, 12, 1);
        C<ParticleSystem>(Obj("Vapor", padre: calefon.transform)).Play();
        // The deadly zone sits 1.5 units past the heater along +z, at world (-12, 1, 13.5).
        C<ZonaMortal>(Zona("ZonaMortal", 0, 0, 1.5f, 1, calefon.transform));
        C<Calefon>(calefon);

        GameObject vigilancia = Capa(Elemento("CamaraDeVigilancia", -6, 2.5f, 12, 0.4f), "Elemento", "CamaraDeVigilancia");
        Obj("CamaraSana", padre: vigilancia.transform);
        Obj("CamaraRota", padre: vigilancia.transform);
        // The danger zone is 3 wide and offset (0, -1.5, 4) from the camera, so it lies at world
        // (-6, 1, 16).
        C<ZonaPeligrosa>(Zona("ZonaPeligrosa", 0, -1.5f, 4, 3, vigilancia.transform));
        // The sparks object starts inactive, and only its ParticleSystem is passed on.
        C<CamaraDeVigilancia>(vigilancia).particulas = C<ParticleSystem>(Obj("Chispas", padre: vigilancia.transform, activo: false));

        GameObject fusibles = Obj("Fusibles", 0, 1.5f, 12);
        Animado(fusibles);
        // It sits at local (1.5, 0.3, -0.5) beside the fuse box and, with no tag given, keeps its
        // default tag.
        GameObject inestable = Capa(Obj("Inestable", 1.5f, 0.3f, -0.5f, fusibles.transform), "Elemento");
        Caja(inestable, 0.4f, 0.4f, 0.4f);
        // This object ends with two BoxColliders: a solid 0.4 cube and a larger 1.5 by 3 by 1.5
        // trigger around it.
        Caja(inestable, 1.5f, 3, 1.5f, true);
        C<Rigidbody>(inestable).isKinematic = true;
        C<Inestable>(inestable);
        C<CajaDeFusibles>(Elemento("CajaDeFusibles", 0, 0, 0, 0.5f, fusibles.transform));

        GameObject electricidad = Elemento("TrabaElectricidad", 6, 1.3f, 12, 0.6f);
        TrabaElectricidad traba = C<TrabaElectricidad>(electricidad);
        C<MeshRenderer>(electricidad);
        traba.cable_1 = Obj("Cable1", padre: electricidad.transform);
        traba.cable_2 = Obj("Cable2", padre: electricidad.transform);
        traba.cable_cortado_1 = Obj("CableCortado1", padre: electricidad.transform);
        traba.cable_cortado_2 = Obj("CableCortado2", padre: electricidad.transform);
        traba.caja = Obj("CajaTraba", padre: electricidad.transform);
        // Three new named materials go straight to the lock's script.
        traba.caja_de_fusibles = new Material("caja_de_fusibles");
        traba.rojo = new Material("rojo");
        traba.verde = new Material("verde");
        estado.electricidad = electricidad;

        GameObject cortador = Obj("Cortador", 12, 1.3f, 12);
        Animado(cortador);
        CortadorDeElectricidad corte = C<CortadorDeElectricidad>(Elemento("CortadorDeElectricidad", 0, 0, 0, 0.5f, cortador.transform));

        // Row z=18: doors, drawer, small door, furniture passage, the hooks.
        Puerta("Puerta", -12, false);
        // Only the marked door gets iniciarPsicopata set to true.
        Puerta("PuertaMarcada", -8, true);
        Tirador("Cajon", -4, global::Tirador.Tipo.Cajon, "Botella1", Botella.Tipo.Tipo_1);
        Tirador("PuertaPequena", 0, global::Tirador.Tipo.Puerta, "Botella2", Botella.Tipo.Tipo_2);
        // A null stored name makes Tirador return before adding a bottle, so the 0 passed as the
        // bottle type is never read.
        Tirador("Mueble", 4, global::Tirador.Tipo.Pasadiso, null, 0);
        // The hooks stand two units apart, from x 8 to x 14, and their GameObjects go into
        // EstadoEscena.
        estado.madera = Gancho("Madera", 8);
        estado.candadoRojo = Gancho("CandadoRojo", 10);
        estado.soga = Gancho("Soga", 12);
        estado.tubo = Gancho("Tubo", 14);

        // The crawl passage, east.
        GameObject pasadiso = Elemento("Pasadiso", 30, 1, 0, 0.8f);
        Pasadiso pasa = C<Pasadiso>(pasadiso);
        // The camera is found by name through Motor, so CamaraAnimada must already exist. Casa
        // builds it before calling Objetos.
        pasa.camara = Objeto("CamaraAnimada");
        pasa.punto_1 = Obj("Entrada", 30, 1, -2).transform;
        // Entry and exit sit 2 units before and 6 units after the passage along z.
        pasa.punto_2 = Obj("Salida", 30, 1, 6).transform;
        pasa.con_electricidad = true;
        corte.pasadiso = pasa;
    }

    /// <summary>
    /// Makes a small kinematic box at its parent's origin, scaled to 0.2. It serves as glass, box
    /// pieces and the blue padlock, and the caller gets its Rigidbody.
    /// </summary>
    static Rigidbody Vidrio(string nombre, Transform padre)
    {
        GameObject g = Obj(nombre, 0, 0, 0, padre);
        g.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        C<BoxCollider>(g);
        Rigidbody r = C<Rigidbody>(g);
        r.isKinematic = true;
        return r;
    }

    static void Puerta(string nombre, float x, bool marcada)
    {
        GameObject g = Capa(Elemento(nombre, x, 1, 18, 1), "Elemento", "Puerta");
        // The cube that Elemento made is reshaped into a 1 by 2 by 0.2 door panel.
        g.GetComponent<BoxCollider>().size = new Vector3(1, 2, 0.2f);
        Animator a = Animado(g);
        // Parameter Estado at 1 leads to Abrir and at 0 to Cerrar. Desactivar_trigger is attached
        // to Cerrar at 0.5.
        a.AgregarTransicion("Estado", 1, "Abrir");
        a.AgregarTransicion("Estado", 0, "Cerrar");
        a.AgregarEvento("Cerrar", 0.5f, "desactivar_trigger");
        C<global::Puerta>(g).iniciarPsicopata = marcada;
    }

    static void Tirador(string nombre, float x, Tirador.Tipo tipo, string guardado, Botella.Tipo botella)
    {
        GameObject g = Elemento(nombre, x, 1.2f, 18, 0.5f);
        Animado(g);
        C<global::Tirador>(g).tipo = tipo;
        if (guardado == null) return;
        // The bottle is an Item child of the drawer or door. Its Item position (0, 1.2, 0.4) is
        // then overwritten with (0, 0, 0.4).
        Botella b = Item<Botella>(guardado, 0, 0.4f, g.transform);
        b.tipo = botella;
        b.transform.localPosition = new Vector3(0, 0, 0.4f);
    }

    static GameObject Gancho(string nombre, float x)
    {
        // Each hook is an Elemento tagged Gancho at height 1.5 on row z 18, held still by a
        // kinematic body.
        GameObject g = Capa(Elemento(nombre, x, 1.5f, 18), "Elemento", "Gancho");
        C<Rigidbody>(g).isKinematic = true;
        C<global::Gancho>(g);
        return g;
    }

    static void Zonas(Psicopata p)
    {
        // The collapsing floor, east, over a lower floor.
        GameObject caida = Zona("Caida", 60, 1, 0, 3);
        Caida c = C<Caida>(caida);
        GameObject suelo = Capa(Obj("SueloCaida", 60, -0.1f, 0), "PisoAgente", "Piso");
        suelo.transform.localScale = new Vector3(4, 0.2f, 4);
        c.suelo = C<MeshCollider>(suelo);
        GameObject abajo = Capa(Obj("PisoInferior", 60, -4.1f, 0), "PisoAgente", "Piso");
        abajo.transform.localScale = new Vector3(10, 0.2f, 10);
        // The lower floor is 0.2 thick at y -4.1, so the top of its box is at -4, the height of
        // CaidaLugar.
        C<BoxCollider>(abajo);
        c.trozo_techo = Obj("TrozoTecho", 60, 4, 0);
        c.caida_lugar = Obj("CaidaLugar", 60, -4, 0).transform;
        c.trozos_suelo = Animado(Obj("TrozosSuelo", 60, 0, 0));

        C<PisoCrujiente>(Zona("PisoCrujiente", -20, 1, 0, 2));
        GameObject perro = Obj("Perro", -20, 1, 10);
        // The bark loops and plays on awake, but the source starts disabled, so it is silent until
        // something enables it.
        AudioSource ladrido = Fuente(perro, "ladrido", true);
        ladrido.playOnAwake = true;
        ladrido.enabled = false;
        // The dog's zone lies 2 units before it along z, at world (-20, 1, 8).
        C<ZonaPerro>(Zona("ZonaPerro", 0, 0, -2, 3, perro.transform));
        // Water has no script, only the Agua tag.
        Zona("Agua", -20, 0.3f, 16, 8).tag = "Agua";
        C<ZonaMortal>(Zona("ZonaElectrica", -20, 1, 24, 2));

        // Floor triggers and the meshes of each floor.
        Optimizador o = C<Optimizador>(Obj("Optimizador"));
        o.objetosPiso1 = new[] { Mallas("MallasPiso1") };
        o.objetosPiso2 = new[] { Mallas("MallasPiso2") };
        o.objetosPiso3 = new[] { Mallas("MallasPiso3") };
        // Escalera1 to Escalera3 sit at z 0, 4 and 8, and each one activates the floor with its
        // own number.
        for (int i = 1; i <= 3; i++) C<ColisionOptimizador>(Zona("Escalera" + i, -30, 1, (i - 1) * 4, 2)).activarPiso = i;
    }

    static GameObject Mallas(string nombre)
    {
        // Each floor's meshes are a rendered parent with one rendered furniture child.
        GameObject g = Obj(nombre, -40, 0, 0);
        C<MeshRenderer>(g);
        C<MeshRenderer>(Obj(nombre + "Mueble", padre: g.transform));
        return g;
    }

    static void Ayudantes(Transform jugador, Transform psicopata)
    {
        GameObject radio = Obj("Radio", -20, 1, -14);
        AudioSource musica = Fuente(radio, "radio", true);
        musica.volume = 0.8f;
        musica.playOnAwake = true;
        C<AudioHD>(radio).fuentes = new[] { musica };

        // The flashlight is a child of the player and also copies the player's position and
        // rotation.
        Copiar linterna = C<Copiar>(Obj("Linterna", 0, 0, 0, jugador));
        linterna.objetivo = jugador;
        linterna.copiar_posicion = true;
        linterna.copiar_rotacion = true;
        Mirar mirar = C<Mirar>(Obj("Muneca", -24, 1.5f, -10));
        mirar.objetivo = jugador;
        mirar.suavidad = 0.2f;
        Mirar_A retrato = C<Mirar_A>(Obj("Retrato", -24, 2, -6));
        retrato.objetivo = jugador;
        Posicionar posicionar = C<Posicionar>(Obj("Posicionar", -26, 1, -10));
        posicionar.objetivo = psicopata;
        posicionar.copiarPosicion = true;
        // This registers "Posicionar Copiar", so llamar may call Copiar on it.
        Botones(posicionar.gameObject, "Copiar");
        Guardado guardado = C<Guardado>(Obj("Guardado", 5, 5, 5));
        // Guardado gets the killer as its parent and a local position one unit up.
        guardado.padre = psicopata;
        guardado.posicion_local = new Vector3(0, 1, 0);

        // Animation-event helpers on one animated clock, which plays its default state from the start.
        GameObject reloj = Obj("Reloj", -26, 1, -6);
        Animator a = Animado(reloj);
        a.Play("Sonar");
        EventosAudio audio = C<EventosAudio>(reloj);
        audio.fuente = Fuente(reloj);
        // Clip indices match the volumes and the integer argument of the reproducir_audio events:
        // 0 is campana and 1 is tictac.
        audio.audios = new[] { new AudioClip("campana", 2), new AudioClip("tictac") };
        audio.volumenes = new[] { 0.5f, 0.5f };
        EventosAnimacion anim = C<EventosAnimacion>(reloj);
        anim.animator = a;
        anim.material = new Material("reloj");
        // Index 1, red, is the colour that the event at 1 selects.
        anim.colores = new[] { Color.white, new Color(1, 0, 0) };
        EventosCollider coll = C<EventosCollider>(reloj);
        coll.collider = Caja(reloj, 0.5f, 0.5f, 0.5f, true);
        C<EventosObjetos>(reloj).objetos = new[] { Obj("Pendulo", padre: reloj.transform) };
        // The events run in time order: both sounds, the red colour, the trigger change, hiding
        // Pendulo as object 0, and last, turning the animator off.
        a.AgregarEvento("Sonar", 0.5f, "reproducir_audio", 0);
        a.AgregarEvento("Sonar", 0.6f, "reproducir_audio", 1);
        a.AgregarEvento("Sonar", 1f, "cambiar_color_material", 1);
        a.AgregarEvento("Sonar", 1.2f, "desactivar_is_trigger");
        a.AgregarEvento("Sonar", 1.4f, "desactivar_objeto", 0);
        a.AgregarEvento("Sonar", 1.5f, "desactivar_animator");
    }
}
