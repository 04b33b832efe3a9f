using UnityEngine;

/// <summary>
/// The exit. It opens once as many locks are undone as the scene shows, and starts the ending.
/// </summary>
public class PuertaFinal : Elemento
{
    public static PuertaFinal puertaFinal;

    [HideInInspector]
    public int trabas_desbloqueadas;
    [HideInInspector]
    public bool abierta;

    Animator animator;
    int trabas_necesarias = -1;

    protected override void Awake()
    {
        base.Awake();
        puertaFinal = this;
        animator = GetComponentInParent<Animator>();
    }

    /// <summary>
    /// The locks the scene shows are the lock objects EstadoEscena left active in its Start, counted
    /// once at the first look (after every Start), so a lock that hides itself later still counts.
    /// </summary>
    public int trabas_en_escena()
    {
        if (trabas_necesarias >= 0) return trabas_necesarias;
        EstadoEscena e = EstadoEscena.estadoEscena;
        GameObject[] trabas = { e.electricidad, e.madera, e.candadoRojo, e.candadoAzul, e.soga, e.tubo };
        int total = 0;
        for (int i = 0; i < trabas.Length; i++)
        {
            if (trabas[i].activeSelf) total++;
        }
        trabas_necesarias = total;
        return total;
    }

    private void Update()
    {
        if (!abierta && trabas_desbloqueadas >= trabas_en_escena())
        {
            asignar_accion(Accion.Agarrar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        if (abierta || trabas_desbloqueadas < trabas_en_escena())
            return;

        abierta = true;
        animator.Play("Abrir");
        FindObjectOfType<CamaraFinal>().Final();
    }
}
