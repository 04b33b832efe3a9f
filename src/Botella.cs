/*
 * Bottle pickup of one of three types; picking it up shows the in-hand model for its type.
 */
using UnityEngine;

public class Botella : Objeto
{
    public enum Tipo { Tipo_1 = 0, Tipo_2 = 1, Tipo_3 = 2 }
    public Tipo tipo;

    public override void accion_general()
    {
        base.accion_general();
        // The element name is the enum value plus one, so Tipo_2 (value 1) gives E_Botella_2.
        string nombre = "E_Botella_" + ((int)tipo + 1);
        switch (tipo)
        { 
            case Tipo.Tipo_1: ObjetosEnMano.activar_elemento(ObjetosEnMano.botella_1, nombre); break;
            case Tipo.Tipo_2: ObjetosEnMano.activar_elemento(ObjetosEnMano.botella_2, nombre); break;
            case Tipo.Tipo_3: ObjetosEnMano.activar_elemento(ObjetosEnMano.botella_3, nombre); break;
        }
    }


    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }

}
