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
        Ok("esperar 41");
        var p = UnityEngine.Object.FindObjectOfType<Psicopata>();
        var a = p.GetComponent<NavMeshAgent>();
        for (int i = 0; i < 40; i++) { Ok("esperar 0.5"); o.WriteLine($"{Time.time} {p.transform.position} dest {a.destination} stop {a.isStopped} en {a.isActiveAndEnabled} {Anfitrion.EstadoPsicopata()} rem {a.remainingDistance} sp {a.speed}"); }
    }
}
