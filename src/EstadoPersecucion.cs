/*
 * Chase state of the Psicopata. On enable it switches to chase mode, resumes movement with
 * animator state 0 and the ghost collider off. It then checks each frame for arrival at the
 * current destination and passes to the alert state when it gets there.
 */
using System.Collections;
using UnityEngine;

public class EstadoPersecucion : MonoBehaviour
{
    Psicopata psicopata;
    Animator animator;

    Coroutine perseguir;

    private void Awake()
    {
        psicopata = GetComponent<Psicopata>();
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        if (perseguir != null) StopCoroutine(perseguir);
        perseguir = StartCoroutine(Perseguir());
    }

    /// <summary>
    /// Disabling only the component does not stop its coroutines in Unity, so the coroutine is
    /// stopped explicitly here.
    /// </summary>
    void OnDisable()
    {
        if (perseguir != null) StopCoroutine(perseguir);
    }

    IEnumerator Perseguir()
    {
        psicopata.inicializar_estado(Psicopata.Modo.Persecucion);
        psicopata.reaunudar();
        animator.SetInteger("Estado", 0);
        psicopata.ColliderModoFantasmaActivado(false);

        while (true)
        {
            if (psicopata.en_destino())
            {
                psicopata.activar_estado(psicopata.EstadoAlerta);
            }
            yield return null;
        }
    }
}
