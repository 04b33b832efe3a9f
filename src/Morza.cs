/*
 * A vise that takes the wooden box. While the player carries a CajaDeMadera, or a box is already
 * clamped, its action is Agarrar; otherwise it has none. The first action clamps the carried box.
 * The second breaks the box, reveals the blue key child and makes a noise for the Psicopata.
 */
using UnityEngine;

public class Morza : Elemento
{
    public CajaDeMadera caja_de_madera;
    public Vector3 caja_posicion;
    public Vector3 caja_rotacion;

    private GameObject llave_azul;

    private Animator animator;
    private bool caja_colocada;

    private Psicopata psicopata;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        // The blue key must be the first child; Start hides it until the box is broken.
        llave_azul = transform.GetChild(0).gameObject;
        psicopata = FindObjectOfType<Psicopata>();
    }

    protected override void Start()
    {
        base.Start();
        llave_azul.SetActive(false);
    }

    private void Update()
    {
        if (Cartera.cartera.contiene<CajaDeMadera>() || caja_colocada)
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
        if (caja_colocada)
        {
            romper_caja();
        }
        else
        {
            colocar_caja();
        }
    }

    void colocar_caja()
    {
        caja_de_madera.gameObject.SetActive(true);
        caja_de_madera.GetComponent<Collider>().isTrigger = true;
        caja_de_madera.asignar_accion(Accion.SinAccion, true);

        // Parenting the box and setting its local pose places it in the jaws at the inspector-set
        // offset and angles, wherever the vise stands.
        caja_de_madera.transform.parent = transform;
        caja_de_madera.transform.localPosition = caja_posicion;
        caja_de_madera.transform.localEulerAngles = caja_rotacion;
        caja_de_madera.inmovilizar();
        caja_de_madera.colocar();

        // Both the hand model and the wallet's held object are cleared, so the clamped box can no
        // longer be dropped from the hand.
        ObjetosEnMano.vaciar_manos();
        Cartera.cartera.objeto_en_mano = null;
        caja_colocada = true;
    }

    void romper_caja()
    {
        caja_de_madera.explotar();
        llave_azul.SetActive(true);
        animator.Play("Cerrar");
        caja_colocada = false;
        caja_de_madera.trigger(false);
        // The noise is reported at the player's position, not at the vise.
        psicopata.nuevo_ruido(FindObjectOfType<Jugador>().transform, false);
    }
}
