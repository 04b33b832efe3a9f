/*
 * On its general action, it plays the pick-up clip at its position and deactivates itself.
 */
using UnityEngine;

public class Vestimenta : Elemento
{
    public override void accion_general()
    {
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.agarrar_objeto, transform.position, 1f);
        gameObject.SetActive(false);
    }
}
