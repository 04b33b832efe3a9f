/*
 * Times the intro yard scene. Played through, the skip button shows at 10.9 s and is gone at 11.1
 * s, the loader enters Cargar, and the house loads once between 12.3 and 12.6 s. Skipping loads it
 * within 1.5 s, and no second load follows 12 s later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PatioTests : Base
{
    /// <summary>
    /// Counts the load lines Motor logs for the house scene.
    /// </summary>
    static int Cargas => Motor.historial.Count(l => l == "Escena cargada: EscenaJuego");

    [Fact]
    public void J8_la_intro_carga_la_casa_sola_o_al_saltarla_una_sola_vez()
    {
        Ok("llamar Menu Jugar");
        Assert.True(Obj("Cargador").activeSelf);
        Ok("esperar 10.9");
        Assert.True(Obj("BotonSaltar").activeSelf);
        Ok("esperar 0.2");
        Assert.False(Obj("BotonSaltar").activeSelf);
        Assert.Equal("Cargar", De<Animator>("Cargador").estadoActual);
        Ok("esperar 1.2");
        Assert.Equal(0, Cargas);
        Ok("esperar 0.3");
        Assert.Equal(1, Cargas);

        Motor.CargarEscena("EscenaPatio");
        Ok("llamar Exterior SaltarAnimacion");
        Assert.False(Obj("BotonSaltar").activeSelf);
        Ok("esperar 1.5");
        Assert.Equal(2, Cargas);
        Ok("esperar 12");
        Assert.Equal(2, Cargas);
    }
}
