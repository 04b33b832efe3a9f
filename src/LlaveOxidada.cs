/*
 * A key that shows llaveOxidada in hand under E_Llave; Baul offers its action only while this is
 * held.
 */
using UnityEngine;

public class LlaveOxidada : Objeto {
    
    public override void accion_general () {

		base.accion_general();

        ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveOxidada, "E_Llave");

    }
    public override void accion_secundaria (bool expulsarHaciaAdelante) {

        base.accion_secundaria(expulsarHaciaAdelante);

    }

}
