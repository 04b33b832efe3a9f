using System.Linq;
using UnityEngine;
using Xunit;

public class CasaTests : Base
{
    /// <summary>
    /// Looked up on each access, so it finds the killer of whatever scene is loaded at that moment.
    /// </summary>
    static Psicopata Psicopata => Object.FindObjectOfType<Psicopata>();
    /// <summary>
    /// How many locks the final door counts as undone; the tests compare it against
    /// trabas_en_escena.
    /// </summary>
    static int Trabas => PuertaFinal.puertaFinal.trabas_desbloqueadas;
    /// <summary>
    /// Brings the object into view and presses e, the action key used for taking and using
    /// throughout.
    /// </summary>
    static void Tomar(string objeto) => Sesion("ir " + objeto, "tecla e");

    [Fact]
    public void J9_facil_sin_adicionales_muestra_una_copia_de_cada_herramienta_y_sus_tres_trabas()
    {
        // abrir_ojos is false so the eyelid and joystick can be checked both before and after the
        // 6.7 s wait that Casa would otherwise do itself.
        Casa(3, false, false);
        EstadoEscena e = EstadoEscena.estadoEscena;
        // Each of the four tool groups has exactly one active copy, and at this difficulty without
        // extras no rusty key is shown.
        foreach (GameObject[] grupo in new[] { e.pinzas, e.martillos, e.tenazas, e.codigos }) Assert.Single(grupo, g => g.activeSelf);
        Assert.All(e.llavesOxidadas, g => Assert.False(g.activeSelf));
        // In the order electricity, wood, red padlock, blue padlock, rope, tube: the first three
        // show, which gives the 3 checked next.
        Assert.Equal(new[] { true, true, true, false, false, false },
                     new[] { e.electricidad, e.madera, e.candadoRojo, e.candadoAzul, e.soga, e.tubo }.Select(g => g.activeSelf));
        Assert.Equal(3, PuertaFinal.puertaFinal.trabas_en_escena());
        Assert.Equal(0, e.ObtenerHora());
        Assert.Null(Mano);
        // None of the first 16 hand models under Manos is active while nothing is held.
        Assert.All(Enumerable.Range(0, 16), i => Assert.False(Obj("Manos").transform.GetChild(i).gameObject.activeSelf));

        Assert.True(Obj("Parpado").activeSelf);
        Assert.False(Obj("Joystick").activeSelf);
        Ok("esperar 6.7");
        Assert.False(Obj("Parpado").activeSelf);
        Assert.True(Obj("Joystick").activeSelf && Obj("BotonAgacharse").activeSelf);
    }

    /// <summary>
    /// The counts match the menu's BloqueosPorDificultad table in MenuTests: index 1 with extras 6,
    /// index 2 without 4, index 3 with extras 4, while index 3 without extras gives the 3 of the
    /// test above. Here exactly one rusty key is active, unlike that test.
    /// </summary>
    [Theory]
    [InlineData(1, true, 6)]
    [InlineData(2, false, 4)]
    [InlineData(3, true, 4)]
    public void J9_las_trabas_en_escena_siguen_la_dificultad(int dificultad, bool adicionales, int trabas)
    {
        Casa(dificultad, adicionales);
        Assert.Equal(trabas, PuertaFinal.puertaFinal.trabas_en_escena());
        Assert.Single(EstadoEscena.estadoEscena.llavesOxidadas, g => g.activeSelf);
    }

    [Fact]
    public void J10_el_icono_sigue_al_elemento_en_vista_y_e_lo_usa()
    {
        Casa();
        // While the hammer is in view the action icon shows the Agarrar sprite, and the hand icon
        // stays off until something is held.
        Ok("ir Martillo");
        Assert.Equal("Martillo", Vista.vista.elemento_en_vista.name);
        Assert.True(De<UnityEngine.UI.Image>("IconoAccion").enabled);
        Assert.Equal("Agarrar", De<UnityEngine.UI.Image>("IconoAccion").sprite.name);
        Assert.False(De<UnityEngine.UI.Image>("IconoMano").enabled);
        Ok("tecla e");
        Assert.Equal("Martillo", Mano);
        Assert.True(De<UnityEngine.UI.Image>("IconoMano").enabled);
        // Facing a bare wall clears the element in view and hides the action icon again.
        Ok("mirar ParedNorte");
        Assert.Null(Vista.vista.elemento_en_vista);
        Assert.False(De<UnityEngine.UI.Image>("IconoAccion").enabled);

        // From this spot only turning toward Vestimenta leaves nothing in view; "ir" then brings
        // it in view, and the on-screen BotonAccion takes it, hiding it and playing the grab
        // sound.
        Obj("Jugador").transform.position = new Vector3(-12, 1, -10.8f);
        Ok("mirar Vestimenta");
        Assert.Null(Vista.vista.elemento_en_vista);
        Sesion("ir Vestimenta", "tocar BotonAccion");
        Assert.False(Obj("Vestimenta").activeSelf);
        Assert.True(Sono("agarrar_objeto"));
    }

    [Fact]
    public void J11_tomar_cambiar_soltar_y_arrojar()
    {
        Casa();
        GameObject martillo = Obj("Martillo");
        // Taking hides the world object and shows its hand model, whose animator enters
        // E_Martillo.
        Tomar("Martillo");
        Assert.False(martillo.activeSelf);
        Assert.True(Obj("ManoMartillo").activeSelf);
        Assert.Equal("E_Martillo", De<Animator>("ManoMartillo").estadoActual);

        // Taking a second tool swaps them: the hammer goes back to the world and its hand model
        // hides.
        Tomar("Pinza");
        Assert.Equal("Pinza", Mano);
        Assert.True(martillo.activeSelf);
        Assert.False(Obj("ManoMartillo").activeSelf);

        Ok("esperar 1");
        // Cleared so that only sounds from the throw below are matched.
        Motor.historial.Clear();
        Ok("tecla r");
        Assert.Null(Mano);
        Ok("esperar 1");
        // The landing makes noise: after a second the fall sound has played and the killer chases
        // toward where the pliers landed, within 0.5 units.
        Assert.Contains(Motor.historial, l => l.StartsWith("♪ caida_objeto"));
        Assert.Equal("persiguiendo", Anfitrion.EstadoPsicopata());
        Assert.True(Vector3.Distance(Psicopata.nav_mesh_agent.destination, Obj("Pinza").transform.position) < 0.5f);

        Sesion("ir Botella3", "tecla e", "tecla r", "esperar 1");
        Assert.True(Sono("caida_botella"));

        Motor.historial.Clear();
        // The code paper falls silently: no sound whose clip starts with "caida" is logged.
        Sesion("ir Codigo", "tecla e", "tecla r", "esperar 1");
        Assert.DoesNotContain(Motor.historial, l => l.StartsWith("♪ caida"));

        // Thrown over the water, the hammer ends up kinematic, resting between 0 and 0.3 high
        // after 1.5 s.
        Sesion("ir Martillo", "tecla e", "ir Agua", "tecla r", "esperar 1.5");
        Assert.True(martillo.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(martillo.transform.position.y, 0, 0.3f);
    }

    [Fact]
    public void J12_agacharse_y_pararse_donde_hay_lugar()
    {
        Casa();
        FP_Controller control = De<FP_Controller>("Jugador");
        // c toggles crouching, and the on-screen button toggles it back; the icon's sprite names
        // the posture the player is in.
        Ok("tecla c");
        Assert.True(control.crouch);
        Ok("tocar BotonAgacharse");
        Assert.False(control.crouch);
        Assert.Equal("de_pie", De<UnityEngine.UI.Image>("IconoAgacharse").sprite.name);
        Ok("tocar BotonAgacharse");
        Assert.Equal("agachado", De<UnityEngine.UI.Image>("IconoAgacharse").sprite.name);

        // The second tap left the player crouched; at this spot c does not stand them up, so
        // crouch stays true.
        Obj("Jugador").transform.position = new Vector3(-6, 1, 12);
        Ok("tecla c");
        Assert.True(control.crouch);
    }

    [Fact]
    public void J13_la_escopeta_derriba_al_psicopata()
    {
        Casa();
        // The shotgun cannot be taken before the picture Cuadro is, so the hands stay empty.
        Tomar("Escopeta");
        Assert.Null(Mano);
        Sesion("ir Cuadro", "tecla e", "ir Escopeta", "tecla e", "ir Cartucho", "tecla e");
        Escopeta escopeta = De<Escopeta>("Escopeta");
        Assert.True(escopeta.cargada);

        // One shot at the torso knocks the killer out, shows Aviso, empties the gun and plays the
        // D_Escopeta animation; r afterwards leaves the hands empty.
        Sesion("ir Torso", "tecla space");
        Assert.True(Psicopata.desmayado);
        Assert.True(Obj("Aviso").activeSelf);
        Assert.True(Sono("escopeta_disparo"));
        Assert.False(escopeta.cargada);
        Assert.Equal("D_Escopeta", De<Animator>("ManoEscopeta").estadoActual);
        Ok("tecla r");
        Assert.Null(Mano);
    }

    [Fact]
    public void J13_un_cartucho_por_vez_y_el_gancho_cuenta_una_vez()
    {
        Casa();
        Sesion("ir Cuadro", "tecla e", "ir Escopeta", "tecla e", "ir Cartucho", "tecla e");
        // After one cartridge is loaded this finds another; trying to take it with the gun loaded
        // leaves it in the world.
        GameObject otro = Obj("Cartucho");
        Tomar("Cartucho");
        Assert.True(otro.activeSelf);

        // The wood is shot, the gun reloaded and the wood shot again, yet the count stays 1; three
        // seconds later the wood is gone from the hierarchy.
        Sesion("ir Madera", "tecla space", "ir Cartucho", "tecla e", "mirar Madera", "tecla space");
        Assert.Equal(1, Trabas);
        Ok("esperar 3");
        Assert.False(Obj("Madera").activeInHierarchy);

        // Re-enabled by hand so a third cartridge can break the surveillance camera.
        otro.SetActive(true);
        Sesion("ir Cartucho", "tecla e", "ir CamaraDeVigilancia", "tecla space");
        Assert.True(De<CamaraDeVigilancia>("CamaraDeVigilancia").rota);
    }

    [Fact]
    public void J14_la_cerbatana_y_su_dardo()
    {
        Casa();
        // Like the shotgun, the bamboo cannot be taken at first; breaking the mirror allows it.
        Tomar("Bambu");
        Assert.Null(Mano);
        // The mirror breaks by its own call here: a hammer dropped on the floor would wake the killer.
        De<Espejo>("Espejo").accion_general();
        Sesion("ir Bambu", "tecla e");
        // The held weapon is the hand model ManoBambu, so it is cast from arma_en_mano rather than
        // found by name.
        Bambu cerbatana = (Bambu)Cartera.cartera.arma_en_mano;
        Assert.Equal("ManoBambu", cerbatana.name);
        Tomar("Dardo");
        Assert.True(cerbatana.cargada);

        // The dart needs a moment in flight: after 0.3 s the blowgun is empty, the killer is down
        // and the dart is parented to the torso.
        Sesion("ir Torso", "tecla space", "esperar 0.3");
        Assert.False(cerbatana.cargada);
        Assert.True(Sono("lanzar_dardo"));
        Assert.True(Psicopata.desmayado);
        Assert.Equal("Torso", Obj("Dardo").transform.parent.name);
        Assert.True(Obj("Aviso").activeSelf);
    }

    [Fact]
    public void J15_caja_fuerte_con_el_codigo_despues_del_espejo_y_la_llave_roja()
    {
        Casa();
        CajaFuerte caja = De<CajaFuerte>("CajaFuerte");
        // With the mirror intact the code does not open the safe and stays in hand, and the red
        // key cannot be taken.
        Sesion("ir Codigo", "tecla e", "ir CajaFuerte", "tecla e", "ir LlaveRoja", "tecla e");
        Assert.False(caja.abierta);
        Assert.Equal("Codigo", Mano);
        // After the hammer breaks the mirror, the same code opens the safe, whose animator enters
        // Abrir, and the red key can be taken.
        Sesion("ir Martillo", "tecla e", "ir Espejo", "tecla e", "ir Codigo", "tecla e", "ir CajaFuerte", "tecla e");
        Assert.True(caja.abierta);
        Assert.Equal("Abrir", De<Animator>("Fuerte").estadoActual);
        Tomar("LlaveRoja");
        Assert.Equal("LlaveRoja", Mano);
    }

    [Fact]
    public void J15_baul_caja_de_madera_morza_y_candado_azul()
    {
        Casa(2);
        Baul baul = De<Baul>("Baul");
        // The closed chest keeps the wooden box from being taken; the rusty key opens it.
        Sesion("ir Baul", "tecla e", "ir CajaDeMadera", "tecla e");
        Assert.False(baul.abierto);
        Assert.Null(Mano);
        Sesion("ir LlaveOxidada", "tecla e", "ir Baul", "tecla e");
        Assert.True(baul.abierto);
        Tomar("CajaDeMadera");
        Assert.Equal("CajaDeMadera", Mano);
        // With the box in hand, e on the vise puts the box into it and empties the hands; a second
        // e breaks it, reveals the blue key and makes noise that starts a chase.
        Tomar("Morza");
        Assert.Null(Mano);
        Assert.Equal("Morza", Obj("CajaDeMadera").transform.parent.name);
        Assert.False(Obj("LlaveAzul").activeSelf);
        Tomar("Morza");
        Assert.True(Obj("LlaveAzul").activeSelf);
        Assert.True(Sono("caja_rompiendose"));
        Assert.Equal("persiguiendo", Anfitrion.EstadoPsicopata());
        Sesion("ir LlaveAzul", "tecla e", "ir TrabaLlaveAzul", "tecla e");
        Assert.Equal(1, Trabas);
        Assert.True(Sono("desbloquear_candado"));
        // Using the undone lock again and waiting 3 s leaves the count at 1, and the lock
        // disappears.
        Sesion("tecla e", "esperar 3");
        Assert.Equal(1, Trabas);
        Assert.False(Obj("TrabaLlaveAzul").activeSelf);
    }

    [Fact]
    public void J15_fusibles_y_traba_electrica_cuentan_una_traba()
    {
        Casa(3);
        // Cutting the fuses with the pliers does nothing until Inestable has been visited and a
        // second has passed.
        Sesion("ir Pinza", "tecla e", "ir CajaDeFusibles", "tecla e");
        Assert.False(Sono("cortar"));
        Sesion("ir Inestable", "esperar 1", "ir CajaDeFusibles", "tecla e");
        Assert.True(Sono("cortar"));
        // The cut alone counts no lock; the electricity lock then needs two presses of e to reach
        // 1.
        Assert.Equal(0, Trabas);
        Sesion("ir TrabaElectricidad", "tecla e", "tecla e");
        Assert.Equal(1, Trabas);
        Assert.True(Obj("CableCortado1").activeSelf);
        // The cutter's Cortar animation plays and the passage loses its electricity.
        Sesion("ir CortadorDeElectricidad", "tecla e");
        Assert.Equal("Cortar", De<Animator>("Cortador").estadoActual);
        Assert.False(De<Pasadiso>("Pasadiso").con_electricidad);
    }

    [Fact]
    public void J15_puertas_calefon_camara_cajon_y_pasadiso()
    {
        Casa();
        BoxCollider puerta = De<BoxCollider>("Puerta");
        // An open door turns its collider into a trigger so the player can pass; e again and half
        // a second later it is solid.
        Sesion("ir Puerta", "tecla e");
        Assert.True(puerta.isTrigger);
        Sesion("tecla e", "esperar 0.5");
        Assert.False(puerta.isTrigger);

        Assert.Equal("dormido", Anfitrion.EstadoPsicopata());
        // Opening the marked door wakes the killer from sleep into patrol.
        Sesion("ir PuertaMarcada", "tecla e");
        Assert.Equal("patrullando", Anfitrion.EstadoPsicopata());

        // The hammer on the heater stops its steam and removes the deadly zone; with it still in
        // hand the camera breaks.
        Sesion("ir Martillo", "tecla e", "ir Calefon", "tecla e");
        Assert.False(De<ParticleSystem>("Vapor").isPlaying);
        Assert.False(Obj("ZonaMortal").activeSelf);
        Sesion("ir CamaraDeVigilancia", "tecla e");
        Assert.True(Obj("CamaraRota").activeSelf && !Obj("CamaraSana").activeSelf);

        // The bottle in the drawer offers no action until the drawer opens; then plain e takes it,
        // as it is still in view.
        Assert.Equal(Elemento.Accion.SinAccion, De<Botella>("Botella1").accion);
        Sesion("ir Cajon", "tecla e");
        Assert.True(Sono("abrir_cajon"));
        Assert.Equal(Elemento.Accion.Agarrar, De<Botella>("Botella1").accion);
        Ok("tecla e");
        Assert.Equal("Botella1", Mano);

        // The passage carries the player to Salida, within 0.2 units, in 1.3 s.
        Sesion("ir Pasadiso", "tecla e", "esperar 1.3");
        Assert.True(Vector3.Distance(Obj("Jugador").transform.position, Obj("Salida").transform.position) < 0.2f);
    }

    [Fact]
    public void J16_escapar_por_la_puerta_final()
    {
        Casa(3);
        // At index 3 the locks are electricity, wood and red padlock; this undoes the first two
        // and reloads, and 3.5 s lets the wood vanish.
        Sesion("ir PuertaFinal", "tecla e", "ir Pinza", "tecla e", "ir Inestable", "esperar 1", "ir CajaDeFusibles", "tecla e",
               "ir TrabaElectricidad", "tecla e", "ir Cuadro", "tecla e", "ir Escopeta", "tecla e", "ir Cartucho", "tecla e",
               "ir Madera", "tecla space", "ir Cartucho", "tecla e", "esperar 3.5", "ir PuertaFinal");
        Assert.False(Obj("Madera").activeSelf);
        // With the red padlock still on, the door offers no action and even a direct
        // accion_general leaves it shut.
        Assert.Equal(Elemento.Accion.SinAccion, PuertaFinal.puertaFinal.accion);
        PuertaFinal.puertaFinal.accion_general();
        Assert.False(PuertaFinal.puertaFinal.abierta);
        // The cartridge loaded before shooting the padlock; once all three locks are undone the
        // door offers Agarrar and e opens it.
        Sesion("ir CandadoRojo", "tecla space", "ir PuertaFinal");
        Assert.Equal(Elemento.Accion.Agarrar, PuertaFinal.puertaFinal.accion);
        Ok("tecla e");
        Assert.True(PuertaFinal.puertaFinal.abierta);
        // An attack after the door is open no longer kills the player.
        Psicopata.atacar();
        Assert.False(De<Jugador>("Jugador").muerto);

        // The ending runs on a timer: at 1 s player and killer are gone, at 4 s the black screen,
        // at 5 s the exit scene with its camera animation, at 11.7 s the end sign, at 17 s the
        // menu.
        Ok("esperar 1");
        Assert.False(Obj("Jugador").activeSelf || Obj("Psicopata").activeSelf);
        Ok("esperar 3");
        Assert.True(Obj("PantallaNegra").activeSelf);
        Ok("esperar 1");
        Assert.Equal("EscenaSalida", Motor.escenaActual);
        Assert.Equal("CamaraEscapar", De<Animator>("CamaraSalida").estadoActual);
        Ok("esperar 6.7");
        Assert.True(Obj("CartelFin").activeSelf);
        Ok("esperar 5.3");
        Assert.Equal("EscenaMenu", Motor.escenaActual);
    }

    [Fact]
    public void J16_en_fantasma_se_deshacen_las_seis_trabas_y_se_escapa()
    {
        // Index 4 puts all six locks in the scene.
        Casa(4);
        Assert.Equal(6, PuertaFinal.puertaFinal.trabas_en_escena());
        Sesion("ir Pinza", "tecla e", "ir Inestable", "esperar 1", "ir CajaDeFusibles", "tecla e", "ir TrabaElectricidad", "tecla e",
               "ir LlaveOxidada", "tecla e", "ir Baul", "tecla e", "ir CajaDeMadera", "tecla e", "ir Morza", "tecla e", "ir Morza", "tecla e",
               "ir LlaveAzul", "tecla e", "ir TrabaLlaveAzul", "tecla e", "ir Cuadro", "tecla e", "ir Escopeta", "tecla e", "esperar 30");
        // The last four locks are hooks, each shot with a freshly taken cartridge; with
        // electricity and the blue padlock that makes 6.
        foreach (string gancho in new[] { "Madera", "CandadoRojo", "Soga", "Tubo" }) Sesion("ir Cartucho", "tecla e", "ir " + gancho, "tecla space");
        Assert.Equal(6, Trabas);
        // The hour is still 0, so no death happened during the whole run.
        Assert.Equal(0, EstadoEscena.estadoEscena.ObtenerHora());
        Sesion("ir PuertaFinal", "tecla e", "esperar 5");
        Assert.Equal("EscenaSalida", Motor.escenaActual);
    }
}
