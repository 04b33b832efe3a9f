/*
 * Keeps static references to the held-item models under this object so other code can show or hide
 * them without a reference of its own. Awake fills them by child order, Start hides them all,
 * activar_elemento shows one item and can restart its animation, and vaciar_manos hides every item
 * again. The static fields hold nothing until Awake has run, and they point at the children of the
 * last instance to wake.
 */
using UnityEngine;

public class ObjetosEnMano : MonoBehaviour
{
    public static GameObject bambu;
    public static GameObject martillo;
    public static GameObject pinza;
    public static GameObject codigo;
    public static GameObject llaveOxidada;
    public static GameObject llaveRoja;
    public static GameObject llaveAzul;
    public static GameObject tenaza;
    public static GameObject caja_de_madera;
    public static GameObject escopeta;
    public static GameObject agarrar;
    public static GameObject soplete;
    public static GameObject mujer;
    public static GameObject botella_1;
    public static GameObject botella_2;
    public static GameObject botella_3;

    private void Awake()
    {
        // Each field is bound to a fixed child index, so reordering the children swaps the items,
        // and fewer than 16 children makes GetChild throw.
        bambu = transform.GetChild(0).gameObject;
        martillo = transform.GetChild(1).gameObject;
        pinza = transform.GetChild(2).gameObject;
        codigo = transform.GetChild(3).gameObject;
        llaveOxidada = transform.GetChild(4).gameObject;
        llaveRoja = transform.GetChild(5).gameObject;
        llaveAzul = transform.GetChild(6).gameObject;
        tenaza = transform.GetChild(7).gameObject;
        caja_de_madera = transform.GetChild(8).gameObject;
        escopeta = transform.GetChild(9).gameObject;
        agarrar = transform.GetChild(10).gameObject;
        soplete = transform.GetChild(11).gameObject;
        mujer = transform.GetChild(12).gameObject;
        botella_1 = transform.GetChild(13).gameObject;
        botella_2 = transform.GetChild(14).gameObject;
        botella_3 = transform.GetChild(15).gameObject;
    }

    private void Start()
    {
        vaciar_manos();
    }

    /// <summary>
    /// Shows only the given item; other items keep whatever state they already had.
    /// </summary>
    public static void activar_elemento(GameObject elemento, string animacion_inicial = "")
    {
        elemento.SetActive(true);

        // An empty name, the default, leaves the Animator untouched, so items without an Animator
        // in their children can still be shown.
        if (animacion_inicial != string.Empty)
        {
            // Rebind resets the first Animator found in the item's children before playing, so the
            // clip starts over each time the item is shown.
            elemento.GetComponentInChildren<Animator>().Rebind();
            elemento.GetComponentInChildren<Animator>().Play(animacion_inicial);
        }
    }

    /// <summary>
    /// Relies on Awake having filled all 16 fields.
    /// </summary>
    public static void vaciar_manos()
    {
        bambu.SetActive(false);
        martillo.SetActive(false);
        pinza.SetActive(false);
        codigo.SetActive(false);
        llaveOxidada.SetActive(false);
        llaveRoja.SetActive(false);
        llaveAzul.SetActive(false);
        tenaza.SetActive(false);
        caja_de_madera.SetActive(false);
        escopeta.SetActive(false);
        agarrar.SetActive(false);
        soplete.SetActive(false);
        mujer.SetActive(false);
        botella_1.SetActive(false);
        botella_2.SetActive(false);
        botella_3.SetActive(false);
    }

}
