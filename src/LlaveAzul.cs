/*
 * A key that uses Objeto's actions for taking and dropping, and shows the llaveAzul item in hand
 * under E_Llave.
 */
using UnityEngine;

public class LlaveAzul : Objeto {

    public override void accion_general () {

		base.accion_general();

        ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveAzul, "E_Llave");

    }
    public override void accion_secundaria (bool expulsarHaciaAdelante) {

        base.accion_secundaria(expulsarHaciaAdelante);

    }

}
