/*
 * A key that can be reached only after caja_fuerte is open: until then Update keeps its action at
 * SinAccion and accion_general ignores calls.
 */
using UnityEngine;

public class LlaveRoja : Objeto {

	public CajaFuerte caja_fuerte;

	public override void accion_general () {

		if (caja_fuerte.abierta) {

			base.accion_general();

            ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveRoja, "E_Llave");

        }

    }
    public override void accion_secundaria (bool expulsarHaciaAdelante) {

        base.accion_secundaria(expulsarHaciaAdelante);

    }

	void Update () {
		
		if (caja_fuerte.abierta) {

			asignar_accion(Accion.Agarrar);

		} else {

			asignar_accion(Accion.SinAccion);

		}


	}
}
