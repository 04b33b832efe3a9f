/*
 * A fuse-box lock that needs two cuts. Its renderer has three material slots: slot 0 is the box,
 * and slots 1 and 2 are indicators that start red and turn green as Cortar1 and Cortar2 run. The
 * lock counts in PuertaFinal only once both cuts are done, whichever finishes last.
 */
using UnityEngine;

public class TrabaElectricidad : Elemento
{
    public GameObject cable_1;
    public GameObject cable_2;
    public GameObject cable_cortado_1;
    public GameObject cable_cortado_2;
    public GameObject caja;

    MeshRenderer rd;
    public Material caja_de_fusibles;
    public Material rojo;
    public Material verde;

    bool cortado_1;
    bool cortado_2;
    bool cortado;

    protected override void Awake()
    {
        base.Awake();
        rd = GetComponent<MeshRenderer>();
    }

    protected override void Start()
    {
        base.Start();
        cable_1.SetActive(true);
        cable_2.SetActive(true);
        cable_cortado_1.SetActive(false);
        cable_cortado_2.SetActive(false);
        rd.materials = new Material[] { caja_de_fusibles, rojo, rojo };
    }

    void Update()
    {
        // The cut action is offered only while a Pinza is in the wallet and the cable is not yet
        // cut.
        if(Cartera.cartera.contiene<Pinza>() && !cortado)
        {
            asignar_accion(Accion.Cortar, true);
        }
        else
        {
            asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        if (!cortado)
        {
            // The player action performs only the cable cut; Cortar1 has to run separately before
            // the lock counts.
            Cortar2();
            cortado = true;
        }
    }

    public void Cortar1()
    {
        // This guard makes each cut happen once, so the unlocked counter rises by exactly one.
        if (cortado_1) return;

        // The whole array is reassigned because editing an element of the returned materials array
        // does not update the renderer.
        rd.materials = new Material[] { rd.materials[0], verde, rd.materials[2] };
        cortado_1 = true;

        if(cortado_1 && cortado_2)
        {
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
        }
    }

    public void Cortar2()
    {
        if (cortado_2) return;

        cable_1.SetActive(false);
        cable_2.SetActive(false);
        cable_cortado_1.SetActive(true);
        cable_cortado_2.SetActive(true);
        rd.materials = new Material[] { rd.materials[0], rd.materials[1], verde };
        cortado_2 = true;
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.cortar, transform.position, 0.3f);

        if (cortado_1 && cortado_2)
        {
            PuertaFinal.puertaFinal.trabas_desbloqueadas++;
        }
    }
}
