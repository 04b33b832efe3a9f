/*
 * Tests zone triggers and helper components by sending text commands such as "ir", "esperar",
 * "llamar" and "tocar" through Ok or Sesion. After each command they inspect components found by
 * object name with De and Obj. Most tests begin with Casa, and several check the psychopath's
 * state string or the sounds recorded in Motor.historial. Each assertion depends on the commands
 * and waits that came before it.
 */
using UnityEngine;
using Xunit;

public class ZonasTests : Base
{
    /// <summary>
    /// Looked up on each access, so it always finds whichever Jugador instance currently exists.
    /// </summary>
    static Jugador Jugador => Object.FindObjectOfType<Jugador>();
    static string Estado => Anfitrion.EstadoPsicopata();

    [Fact]
    public void J20_el_suelo_se_derrumba_el_jugador_cae_y_aterriza()
    {
        Casa();
        Ok("ir Caida");
        Assert.True(Jugador.en_el_aire);
        // The floor collider must be off right after entering and enabled again after the final
        // wait, so the collapse is temporary.
        Assert.False(De<MeshCollider>("SueloCaida").enabled);
        Assert.True(Sono("suelo_derrumbe"));
        Assert.Equal("persiguiendo", Estado);
        Ok("esperar 1");
        Assert.False(Jugador.en_el_aire);
        // Any landing height from -3.5 to -2.5 passes.
        Assert.InRange(Jugador.transform.position.y, -3.5f, -2.5f);
        Assert.True(De<FP_Controller>("Jugador").enabled);
        Ok("esperar 2");
        Assert.True(De<MeshCollider>("SueloCaida").enabled);
    }

    [Fact]
    public void J20_camara_perro_e_inestable()
    {
        Casa();
        Ok("ir ZonaPeligrosa");
        Assert.True(Sono("camara_beep_beep"));
        Assert.Equal("persiguiendo", Estado);

        Ok("ir ZonaPerro");
        AudioSource ladrido = De<AudioSource>("Perro");
        Assert.True(ladrido.enabled && ladrido.isPlaying);
        Ok("ir Martillo");
        Assert.False(ladrido.enabled);

        // Clearing the history first means the Single check below counts only sounds caused by
        // entering Inestable, so exactly one "caida_objeto" entry must appear.
        Motor.historial.Clear();
        Ok("ir Inestable");
        Assert.True(De<Inestable>("Inestable").caido);
        Ok("esperar 1");
        Assert.Single(Motor.historial, l => l.StartsWith("♪ caida_objeto"));
        // The psychopath's navigation target must be within 0.6 units of the fallen object.
        Assert.True(Vector3.Distance(Object.FindObjectOfType<Psicopata>().nav_mesh_agent.destination, Obj("Inestable").transform.position) < 0.6f);

        Object.FindObjectOfType<CamaraDeVigilancia>().romper();
        Assert.False(Obj("ZonaPeligrosa").activeInHierarchy);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(2, false)]
    public void J20_el_piso_cruje_segun_la_dificultad(int dificultad, bool cruje)
    {
        // Difficulty 0 expects a creak and a chase, while difficulty 2 expects no creak and the
        // psychopath left "dormido".
        Casa(dificultad);
        Ok("ir PisoCrujiente");
        Assert.Equal(cruje, Motor.historial.Exists(l => l.StartsWith("♪ piso_cruje")));
        Assert.Equal(cruje ? "persiguiendo" : "dormido", Estado);
    }

    [Fact]
    public void J21_solo_se_ven_las_mallas_del_piso_actual()
    {
        Casa();
        Assert.True(De<MeshRenderer>("MallasPiso1").enabled && De<MeshRenderer>("MallasPiso1Mueble").enabled);
        Assert.False(De<MeshRenderer>("MallasPiso2").enabled || De<MeshRenderer>("MallasPiso3").enabled);
        // Reaching Escalera2 shows the floor 2 meshes and hides floor 1 and the floor 3 furniture.
        Ok("ir Escalera2");
        Assert.True(De<MeshRenderer>("MallasPiso2").enabled);
        Assert.False(De<MeshRenderer>("MallasPiso1").enabled || De<MeshRenderer>("MallasPiso3Mueble").enabled);
    }

    [Fact]
    public void J22_sonido_tras_las_paredes_y_la_musica_que_se_apaga()
    {
        // This runs before Casa, so the fade is checked on its own: after 2.1 seconds the volume
        // must be exactly 0.
        Ok("llamar Musica DesvanecerMusica");
        Ok("esperar 2.1");
        Assert.Equal(0, De<AudioSource>("Musica").volume);

        Casa();
        AudioSource radio = De<AudioSource>("Radio");
        Ok("esperar 2");
        // The values are compared to two decimals: about 0.16 from the starting spot, and about
        // 0.8 after moving to the radio.
        Assert.Equal(0.16f, radio.volume, 2);
        Sesion("ir Radio", "esperar 2");
        Assert.Equal(0.8f, radio.volume, 2);
    }

    [Fact]
    public void J22_eventos_de_animacion_y_ayudantes_de_transform()
    {
        Casa();
        Assert.True(Sono("campana") && Sono("tictac"));
        Assert.Equal(2, Obj("Reloj").GetComponents<AudioSource>().Length);
        Assert.Equal(0, De<EventosAnimacion>("Reloj").material.color.g);
        Assert.False(De<BoxCollider>("Reloj").isTrigger);
        Assert.False(Obj("Pendulo").activeSelf);
        Assert.False(De<Animator>("Reloj").enabled);

        Ok("ir Martillo");
        Transform jugador = Jugador.transform;
        // After reaching Martillo, Linterna must sit exactly on the player, and Retrato must face
        // the player.
        Assert.Equal(jugador.position, Obj("Linterna").transform.position);
        Assert.Equal(Quaternion.LookRotation(jugador.position - Obj("Retrato").transform.position).eulerAngles, Obj("Retrato").transform.eulerAngles);
        Vector3 hacia = (jugador.position - Obj("Muneca").transform.position).normalized;
        // The doll's forward vector must be within 0.05 of the unit direction toward the player.
        Assert.True(Vector3.Distance(Obj("Muneca").transform.forward, hacia) < 0.05f);

        // The flashlight copies only what it is set to copy.
        Copiar linterna = De<Copiar>("Linterna");
        linterna.copiar_posicion = false;
        // With position copying off, turning the player to yaw 90 turns the flashlight to 90 but
        // leaves it away from the player. With rotation copying off, resetting the player's
        // rotation brings back position following, and the yaw stays at 90.
        jugador.rotation = Quaternion.Euler(0, 90, 0);
        Sesion("ir Espejo", "esperar 1");
        Assert.NotEqual(jugador.position, linterna.transform.position);
        Assert.Equal(90, linterna.transform.eulerAngles.y, 1);
        linterna.copiar_posicion = true;
        linterna.copiar_rotacion = false;
        jugador.rotation = Quaternion.identity;
        Ok("esperar 1");
        Assert.Equal(jugador.position, linterna.transform.position);
        Assert.Equal(90, linterna.transform.eulerAngles.y, 1);

        // Calling Copiar on Posicionar moves Posicionar onto Psicopata. Guardado must end up
        // parented under Psicopata at local offset (0, 1, 0).
        Ok("llamar Posicionar Copiar");
        Assert.Equal(Obj("Psicopata").transform.position, Obj("Posicionar").transform.position);
        Assert.Equal("Psicopata", Obj("Guardado").transform.parent.name);
        Assert.Equal(new Vector3(0, 1, 0), Obj("Guardado").transform.localPosition);
    }

    [Fact]
    public void J22_botones_de_render_y_resolucion_de_la_tv()
    {
        Ok("llamar TVCanvas Resolution 0.5");
        Assert.Equal(0.5f, De<TV_Effect>("TV")._resolution);

        Casa();
        Ok("tocar RenderAlternar");
        // The toggle button must swap floor 1 off and floor 2 on. The no-materials button must
        // leave floor 1's renderer with no materials.
        Assert.False(De<MeshRenderer>("MallasPiso1").enabled);
        Assert.True(De<MeshRenderer>("MallasPiso2").enabled);
        Ok("tocar RenderSinMateriales");
        Assert.Empty(De<MeshRenderer>("MallasPiso1").materials);
    }
}
