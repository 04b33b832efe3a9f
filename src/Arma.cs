/*
 * Weapon base type with a loaded flag and an empty, overridable disparar.
 */
using UnityEngine;

public class Arma: Objeto
{
    [HideInInspector] public bool cargada;

    public virtual void disparar()
    {

    }
}
