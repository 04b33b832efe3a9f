/*
 * Tests the killer's behavior: sleeping then patrolling, searching in alert, speeds per
 * difficulty, patrol points, seeing, chasing and killing the player, its turning vision, ghost
 * mode, doors on its path, being knocked out, dragged and thrown, and the death cycle of hours,
 * ads and game over. The state is read as a string from Anfitrion, and Frente and Esperar place
 * the player and poll for a state, so most checks follow a small wait of game time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PsicopataTests : Base
{
    static Psicopata Psicopata => Object.FindObjectOfType<Psicopata>();
    static Jugador Jugador => Object.FindObjectOfType<Jugador>();
    static string Estado => Anfitrion.EstadoPsicopata();

    /// <summary>Puts the player right in front of the killer, inside its vision zone.</summary>
    static void Frente(float distancia = 1.5f)
    {
        Psicopata p = Psicopata;
        // The player is placed distancia units along the killer's forward direction and one unit
        // up, then 0.1 s passes so it can react.
        Jugador.transform.position = p.transform.position + p.transform.forward * distancia + Vector3.up;
        Ok("esperar 0.1");
    }

    static void Esperar(string estado)
    {
        // Polls in 0.1 s steps at most 200 times, 20 s of game time, so a state not reached by
        // then fails the assertion.
        for (int i = 0; i < 200 && Estado != estado; i++) Ok("esperar 0.1");
        Assert.Equal(estado, Estado);
    }

    [Fact]
    public void J17_duerme_40_segundos_patrulla_y_busca_en_alerta()
    {
        Casa();
        // Counting Casa's 8.3 s after the skip, the killer is still asleep at 39.3 s and
        // patrolling at 41.8 s, at 1.5 speed for index 2.
        Ok("esperar 31");
        Assert.Equal("dormido", Estado);
        Ok("esperar 2.5");
        Assert.Equal("patrullando", Estado);
        Assert.Equal(1.5f, Psicopata.nav_mesh_agent.speed);
        Esperar("alerta");
        float inicio = Time.time;
        Esperar("patrullando");
        // The alert lasts 3.6 s; the 0.15 s margin also covers the 0.1 s polling step.
        Assert.InRange(Time.time - inicio, 6 * 0.6f - 0.15f, 6 * 0.6f + 0.15f);
        Assert.True(Sono("paso"));
        Assert.Contains(Motor.historial, l => l.StartsWith("♪ voz_"));
    }

    /// <summary>
    /// Indices 0 and 4 share 2.2 and 4.5, 1 gives 1.8 and 4, 3 gives 1.2 and 3; the thrown pliers
    /// start the chase whose speed is checked.
    /// </summary>
    [Theory]
    [InlineData(0, 2.2f, 4.5f)]
    [InlineData(1, 1.8f, 4f)]
    [InlineData(3, 1.2f, 3f)]
    [InlineData(4, 2.2f, 4.5f)]
    public void J17_las_velocidades_siguen_la_dificultad(int dificultad, float patrulla, float persecucion)
    {
        Casa(dificultad);
        Sesion("ir PuertaMarcada", "tecla e");
        Assert.Equal(patrulla, Psicopata.nav_mesh_agent.speed);
        Sesion("ir Pinza", "tecla e", "tecla r", "esperar 1");
        Assert.Equal("persiguiendo", Estado);
        Assert.Equal(persecucion, Psicopata.nav_mesh_agent.speed);
    }

    [Fact]
    public void J17_la_patrulla_nunca_repite_el_punto()
    {
        Casa();
        Sesion("ir PuertaMarcada", "tecla e");
        var destinos = new List<Vector3>();
        string antes = "";
        // Steps frame by frame and records the destination each time the state becomes
        // patrullando; only consecutive destinations are compared.
        for (int i = 0; i < 6000; i++)
        {
            Motor.Paso();
            if (Estado == "patrullando" && antes != "patrullando") destinos.Add(Psicopata.nav_mesh_agent.destination);
            antes = Estado;
        }
        Assert.True(destinos.Count >= 4);
        for (int i = 1; i < destinos.Count; i++) Assert.NotEqual(destinos[i - 1], destinos[i]);
    }

    [Fact]
    public void J17_ver_al_jugador_lo_persigue_y_cerca_lo_ataca()
    {
        Casa();
        // Seen from 6 units ahead the killer chases at once with agitated sound, and within 2 s
        // the player is dead.
        Frente(6);
        Assert.Equal("persiguiendo", Estado);
        Assert.Equal(0.6f, Object.FindObjectOfType<VistaPsicopata>().transform.localScale.x);
        Assert.True(Sono("agitacion"));
        Ok("esperar 2");
        Assert.True(Jugador.muerto);
        Assert.True(Sono("psicopata_grito"));
    }

    [Fact]
    public void J17_la_vision_gira_con_el_psicopata()
    {
        Casa();
        GameObject ruido = new GameObject("Ruido");
        ruido.transform.position = Psicopata.transform.position + new Vector3(30, 0, 0);
        // A noise 30 units along +x turns the killer to face 90 degrees within 0.1 s.
        Psicopata.nuevo_ruido(ruido.transform, true);
        Ok("esperar 0.1");
        Assert.Equal(90, Psicopata.transform.eulerAngles.y, 1);
        // The player is 5 units off horizontally and about 37 degrees from its new facing, and is
        // not seen; straight ahead at 3 units it is, and a second later kills.
        Jugador.transform.position = Psicopata.transform.position + new Vector3(4, 1, 3);
        Ok("esperar 0.1");
        Assert.False(Psicopata.persiguiendo);
        Frente(3);
        Assert.True(Psicopata.persiguiendo);
        Ok("esperar 1");
        Assert.True(Jugador.muerto);
    }

    [Fact]
    public void J17_en_modo_fantasma_no_ataca()
    {
        Casa(4);
        Frente();
        Ok("esperar 1");
        Assert.False(Jugador.muerto);
    }

    [Fact]
    public void J17_abre_las_puertas_en_su_camino()
    {
        Casa();
        // The noise lies beyond Puerta; within 0.6 s the door is open and the agent halted, and by
        // 2.1 s it moves again.
        Psicopata.resetear_posicion(new Vector3(-12, 0, 16));
        GameObject ruido = new GameObject("Ruido");
        ruido.transform.position = new Vector3(-12, 0, 22);
        Psicopata.nuevo_ruido(ruido.transform, true);
        Ok("esperar 0.6");
        Assert.True(De<Puerta>("Puerta").esta_abierta);
        Assert.True(Psicopata.nav_mesh_agent.isStopped);
        Ok("esperar 1.5");
        Assert.False(Psicopata.nav_mesh_agent.isStopped);
    }

    [Fact]
    public void J18_derribado_se_arrastra_se_lanza_y_despierta_lejos()
    {
        Casa();
        Sesion("ir Cuadro", "tecla e", "ir Escopeta", "tecla e", "ir Cartucho", "tecla e", "ir Torso", "tecla space", "esperar 1");
        Assert.True(Obj("Aviso").activeSelf);
        // While knocked out, standing in front of it does not kill.
        Frente();
        Assert.False(Jugador.muerto);

        // The torso can be picked up, dragged along with a sound while staying within 2.5 units,
        // and thrown more than 0.5 units with r.
        Sesion("ir Torso", "tecla e");
        Assert.Equal("Torso", Mano);
        Ok("ir Punto1");
        Assert.True(Sono("arrastrar_cuerpo"));
        Assert.True(Vector3.Distance(Obj("Torso").transform.position, Jugador.transform.position) < 2.5f);
        Ok("mirar ParedNorte");
        Vector3 antes = Obj("Torso").transform.position;
        Sesion("tecla r", "esperar 0.5");
        Assert.Null(Mano);
        Assert.True(Vector3.Distance(antes, Obj("Torso").transform.position) > 0.5f);

        // On waking the warning hides and the killer stands, horizontally within 0.5, on the
        // patrol point farthest from the player.
        Ok("esperar 7.5");
        Assert.False(Psicopata.desmayado);
        Assert.False(Obj("Aviso").activeSelf);
        Vector3 lejos = Psicopata.GetComponent<EstadoPatrulla>().puntos_de_camino
            .OrderBy(t => Vector3.Distance(t.position, Jugador.transform.position)).Last().position;
        Assert.True(Vector3.Distance(new Vector3(lejos.x, 0, lejos.z), new Vector3(Psicopata.transform.position.x, 0, Psicopata.transform.position.z)) < 0.5f);
    }

    [Fact]
    public void J19_morir_y_despertar_encerrado_con_una_hora_mas()
    {
        Casa();
        Sesion("ir Martillo", "tecla e");
        // Facing 340 degrees with the player at 10: the killer turns to it the short way, through 0.
        Psicopata.transform.rotation = Quaternion.Euler(0, 340, 0);
        Jugador.transform.position = Psicopata.transform.position + Quaternion.Euler(0, 10, 0) * Vector3.forward * 1.5f + Vector3.up;
        for (int i = 0; i < 5; i++)
        {
            // Over five frames the yaw stays between 339.9 and 10.1 degrees, so it never swings
            // the long way round.
            Motor.Paso();
            Assert.True(Psicopata.transform.eulerAngles.y is >= 339.9f or <= 10.1f);
        }
        Assert.True(Jugador.muerto);
        // Dying drops what was held.
        Assert.Null(Mano);
        // Half a second later blood shows, the killer faces 10 degrees and the hour has gone from
        // 0 to 1.
        Ok("esperar 0.5");
        Assert.True(Obj("Sangre").activeSelf);
        Assert.Equal(10, Psicopata.transform.eulerAngles.y, 1);
        Assert.Equal(1, EstadoEscena.estadoEscena.ObtenerHora());
        // At 4 s the player revives at the fixed spot with the hour sign and no control; control
        // returns at 11.9 s, with the killer attacking until it returns to patrol 5 s later.
        Ok("esperar 3.5");
        Assert.False(Jugador.muerto);
        Assert.Equal(new Vector3(-20, 1, -30), Jugador.transform.position);
        Assert.True(Obj("Hora").activeSelf);
        Assert.False(De<FP_Controller>("Jugador").enabled);
        Ok("esperar 1.3");
        Assert.True(Sono("cambio_de_hora"));
        Ok("esperar 6.6");
        Assert.True(De<FP_Controller>("Jugador").enabled);
        Assert.True(Psicopata.atacando);
        Ok("esperar 5");
        Assert.False(Psicopata.atacando);
        Assert.Equal("patrullando", Estado);
    }

    [Fact]
    public void J19_anuncio_en_la_tercera_muerte_y_fin_del_juego_en_la_sexta_hora()
    {
        Casa();
        InterstitialManager anuncios = EasyGoogleMobileAds.GetInterstitialManager();
        int antes = anuncios.mostrados;
        // Each death cycle takes 17.5 s; only the third death adds one interstitial, so deaths 3
        // to 5 all expect one more than before.
        for (int muerte = 1; muerte <= 5; muerte++)
        {
            Frente();
            Ok("esperar 17.5");
            Assert.Equal(muerte < 3 ? antes : antes + 1, anuncios.mostrados);
        }
        // The sixth death ends the game: at 5.5 s the game-over screens show without joystick or
        // killer, the fade comes 14 s later and the menu 1.6 s after that.
        Frente();
        Ok("esperar 5.5");
        Assert.True(Obj("GameOver").activeSelf && Obj("FinalPerdido").activeSelf);
        Assert.False(Obj("Joystick").activeSelf || Obj("Psicopata").activeSelf);
        Ok("esperar 14");
        Assert.True(Obj("Desvanecer").activeSelf);
        Ok("esperar 1.6");
        Assert.Equal("EscenaMenu", Motor.escenaActual);
    }

    [Fact]
    public void J19_sin_anuncios_comprados_la_tercera_muerte_no_muestra_nada()
    {
        // Saved before Casa, so the scene starts as already having bought ad removal.
        CentroDeDatos.GuardarInt("p", 1);
        Casa();
        int antes = EasyGoogleMobileAds.GetInterstitialManager().mostrados;
        for (int muerte = 1; muerte <= 3; muerte++)
        {
            Frente();
            Ok("esperar 17.5");
        }
        Assert.Equal(antes, EasyGoogleMobileAds.GetInterstitialManager().mostrados);
    }

    [Fact]
    public void J19_la_zona_electrica_electrocuta()
    {
        Casa();
        // Walking into the electric zone kills with the Electrocutar animation but, unlike a
        // killer's attack, adds no hour.
        Ok("ir ZonaElectrica");
        Assert.True(Jugador.muerto);
        Assert.Equal("Electrocutar", De<Animator>("CamaraAnimada").estadoActual);
        Ok("esperar 5");
        Assert.Equal(0, EstadoEscena.estadoEscena.ObtenerHora());
    }
}
