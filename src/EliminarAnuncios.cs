/*
 * Shows this remove-ads button only while the saved int "p" is 0. Pressing it starts the purchase
 * through IAPManager, and Eliminar stores 1 and hides the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EliminarAnuncios : MonoBehaviour,IPointerDownHandler
{
    /// <summary>
    /// Static handle that IAPManager.ProcessPurchase uses to reach this button, so Awake must run
    /// before a purchase completes.
    /// </summary>
    public static EliminarAnuncios eliminarAnuncios;

    private void Awake()
    {
        eliminarAnuncios = this;
    }

    private void OnEnable()
    {
        gameObject.SetActive(CentroDeDatos.CargarInt("p") == 0 ? true:false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IAPManager.iapManager.Comprar_Eliminar_Publicidad();
    }

    public void Eliminar()
    {
        CentroDeDatos.GuardarInt("p", 1);
        gameObject.SetActive(false);
    }

}
