/*
 * A carriable pincer: picking it up also shows the E_Tenaza model in hand, and dropping it works
 * like any Objeto.
 */
using UnityEngine;

public class Tenaza : Objeto
{
    public override void accion_general()
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.tenaza, "E_Tenaza");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
