using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the example's builders, with a data folder of its own.
/// </summary>
public abstract class Base : IDisposable
{
    protected readonly string datos = Path.Combine(Path.GetTempPath(), "juego-pruebas-" + Guid.NewGuid().ToString("N"));

    protected Base()
    {
        Directory.CreateDirectory(datos);
        CentroDeDatos.rutaArchivo = datos;
        Motor.Reiniciar();
        UnityEngine.Random.InitState(7);
        Anfitrion.Iniciar();
    }

    public void Dispose()
    {
        Assert.Empty(Motor.errores);
        Directory.Delete(datos, true);
    }

    protected static void Ok(string comando) => Assert.Null(Anfitrion.Ejecutar(comando));

    protected static void Sesion(params string[] comandos)
    {
        foreach (string c in comandos) Ok(c);
    }

    /// <summary>Menu, difficulty, extra locks, Jugar, and straight into the house; then, unless told
    /// not to, until the eyes open and the joystick shows.</summary>
    protected static void Casa(int dificultad = 2, bool adicionales = false, bool abrir_ojos = true)
    {
        Sesion("elegir Dificultad " + dificultad, "elegir BloqueosAdicionales " + (adicionales ? "si" : "no"), "llamar Menu Jugar",
               "llamar Exterior SaltarAnimacion", "esperar 1.6");
        Assert.Equal("EscenaJuego", Motor.escenaActual);
        if (abrir_ojos) Ok("esperar 6.7");
    }

    protected static bool Sono(string clip) => Motor.historial.Contains("♪ " + clip);
    protected static GameObject Obj(string nombre) => Motor.Objeto(nombre);
    protected static T De<T>(string nombre) => Obj(nombre).GetComponent<T>();
    protected static string Mano => Cartera.cartera.obtener_contenido()?.name;
}
