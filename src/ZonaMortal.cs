/*
 * Electrocutes any object tagged Jugador that enters this trigger, through its Jugador component.
 */
using UnityEngine;

public class ZonaMortal : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Jugador"))
        {
            other.gameObject.GetComponent<Jugador>().electrocutar();   
        }
    }
}
