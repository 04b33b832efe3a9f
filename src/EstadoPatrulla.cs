/*
 * Patrol state of the Psicopata. On enable it switches the character to patrol mode, resumes
 * movement and sends it to a random waypoint. Once the character arrives, it hands over to the
 * alert state.
 */
using System.Collections;
using UnityEngine;

public class EstadoPatrulla : MonoBehaviour
{
    Psicopata psicopata;
    Animator animator;

    Transform destino_actual;
    int index_destino_actual;

    public Transform[] puntos_de_camino;

    Coroutine patrullar;

    private void Awake()
    {
        psicopata = GetComponent<Psicopata>();
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        if (patrullar != null) StopCoroutine(patrullar);
        patrullar = StartCoroutine(Patrullar());
    }

    void OnDisable()
    {
        if (patrullar != null) StopCoroutine(patrullar);
    }

    IEnumerator Patrullar()
    {
        psicopata.inicializar_estado(Psicopata.Modo.Patrulla);
        psicopata.reaunudar();
        animator.SetInteger("Estado", 0);
        psicopata.ColliderModoFantasmaActivado(false);
        actualizar_destino();

        // If the character already stands at the new point, a fresh point is picked each frame
        // until one lies away from it.
        while (psicopata.en_destino())
        {
            actualizar_destino();
            yield return null;
        }

        while (true)
        {
            if(psicopata.en_destino())
            {
                psicopata.activar_estado(psicopata.EstadoAlerta);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Index 0 holds the last chosen point, which is excluded from the pick and then swapped in, so
    /// no point comes twice in a row. For example, [A,B,C] picking index 2 sends the character to C
    /// and becomes [C,B,A]. This needs at least two waypoints.
    /// </summary>
    void actualizar_destino()
    {
        int index = Random.Range(1, puntos_de_camino.Length);
        destino_actual = puntos_de_camino[index];
        psicopata.actualizar_destino(destino_actual.position, Psicopata.PersiguiendoA.PuntoDeDestino);

        puntos_de_camino[index] = puntos_de_camino[0];
        puntos_de_camino[0] = destino_actual;
    }
}
