/*
 * A hammer shown in hand as E_Martillo; holding it enables Romper on Calefon, CamaraDeVigilancia
 * and Espejo.
 */
using UnityEngine;

public class Martillo : Objeto {

    public override void accion_general () {

		base.accion_general();

        ObjetosEnMano.activar_elemento(ObjetosEnMano.martillo, "E_Martillo");

    }
    public override void accion_secundaria (bool expulsarHaciaAdelante) {

        base.accion_secundaria(expulsarHaciaAdelante);

    }
}
