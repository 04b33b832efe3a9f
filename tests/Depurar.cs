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
        Sesion("ir Cuadro", "tecla e", "ir Escopeta", "tecla e", "ir Cartucho", "tecla e", "ir Torso", "tecla space");
        var p = UnityEngine.Object.FindObjectOfType<Psicopata>();
        o.WriteLine($"killer {p.transform.position} fwd {p.transform.forward}");
        foreach (var n in new[]{"Torso","Cabeza","Pierna"}) o.WriteLine($"{n} {Obj(n).transform.position}");
        var j = UnityEngine.Object.FindObjectOfType<Jugador>();
        j.transform.position = p.transform.position + p.transform.forward * 1.5f + Vector3.up;
        Ok("esperar 0.1");
        foreach (var n in new[]{"Torso","Cabeza","Pierna"}) o.WriteLine($"{n} {Obj(n).transform.position}");
        Ok("ir Torso");
        o.WriteLine($"jug {Obj("Jugador").transform.position} vista {Vista.vista.elemento_en_vista?.name} {Vista.vista.elemento_en_vista?.accion}");
    }
}
