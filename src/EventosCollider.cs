/*
 * Sets the assigned collider's isTrigger to false so it collides physically.
 */
using UnityEngine;

public class EventosCollider : MonoBehaviour
{
    public new Collider collider;

    public void desactivar_is_trigger()
    {
        collider.isTrigger = false;
    }

}
