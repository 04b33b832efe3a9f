/*
 * A carriable cutter: picking it up also shows the E_Pinza model in hand, and dropping it works
 * like any Objeto.
 */
using UnityEngine;

public class Pinza : Objeto
{
    public override void accion_general()
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.pinza, "E_Pinza");
    }

    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
