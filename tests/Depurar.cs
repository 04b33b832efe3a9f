using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Xunit.Abstractions;
public class Depurar : Base
{
    readonly ITestOutputHelper o;
    public Depurar(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Ver()
    {
        Casa();
        De<Espejo>("Espejo").accion_general();
        Sesion("ir Bambu", "tecla e", "ir Dardo", "tecla e", "ir Torso");
        var d = Obj("Dardo");
        o.WriteLine($"jug {Obj("Jugador").transform.position} torso {Obj("Torso").transform.position} cam {Obj("Camara").transform.position} fwd {Obj("Camara").transform.forward}");
        Motor.Pulsar("space");
        for (int i = 0; i < 10; i++) { Motor.Paso(); o.WriteLine($"{d.transform.position} {d.activeInHierarchy} {d.GetComponent<Rigidbody>().velocity} par {d.transform.parent?.name}"); }
        foreach (var l in Motor.historial) o.WriteLine(l);
    }
}
