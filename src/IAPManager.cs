/*
 * Wraps Unity Purchasing for a single non-consumable product. Start initializes the store unless a
 * controller is already held. The store calls OnInitialized, which keeps the controller and
 * extensions in static fields, and those fields gate every purchase attempt.
 * Comprar_Eliminar_Publicidad goes through BuyProductID to InitiatePurchase, and the store later
 * answers in ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager iapManager;

    public static string ELIMINAR_PUBLICIDAD = "eliminar_publicidad";

    /// <summary>
    /// Static, so an initialized store outlives this component, and Start does not initialize again
    /// while it is set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private void Awake()
    {
        iapManager = this;
    }

    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(ELIMINAR_PUBLICIDAD, ProductType.NonConsumable);

        // Initialization is asynchronous, so until OnInitialized runs, BuyProductID only logs a
        // failure.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Comprar_Eliminar_Publicidad()
    {
        BuyProductID(ELIMINAR_PUBLICIDAD);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // Looks the product up by the id registered with AddProduct; a missing or unavailable
            // product is logged instead of bought.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, ELIMINAR_PUBLICIDAD, StringComparison.Ordinal))
        {
            // Persists the flag and hides the button through the static EliminarAnuncios instance.
            EliminarAnuncios.eliminarAnuncios.Eliminar();
        }
        else
        {
            //posible compra desconocida
        }

        // Complete is returned for every product id, including unrecognized ones, so no purchase
        // is left pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
