/*
 * Runs the alert state of the Psicopata on the same object. While enabled, it halts the character,
 * turns on its ghost-mode collider and plays animator state 1 at velocidadAlerta speed. After a
 * wait it hands control back to the patrol state through psicopata.activar_estado.
 */
using System.Collections;
using UnityEngine;

public class EstadoAlerta : MonoBehaviour
{
    Psicopata psicopata;
    Animator animator;

    Coroutine buscar;

    private void Awake()
    {
        psicopata = GetComponent<Psicopata>();
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        if(buscar != null)
        {
            StopCoroutine(buscar);
        }
        buscar = StartCoroutine(Buscar());
    }

    void OnDisable()
    {
        if (buscar != null)
        {
            StopCoroutine(buscar);
        }
    }

    IEnumerator Buscar()
    {
        psicopata.ColliderModoFantasmaActivado(true);
        psicopata.detener();
        animator.speed = psicopata.velocidadAlerta;
        animator.SetInteger("Estado", 1);
        // The wait scales with the same factor as the animation speed, so velocidadAlerta 0.5
        // gives a 3 second wait.
        yield return new WaitForSeconds(6f * psicopata.velocidadAlerta);
        psicopata.activar_estado(psicopata.EstadoPatrulla);
    }
}
