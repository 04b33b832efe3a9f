/*
 * Persistent singleton for interstitial ads. The first instance survives scene loads, and later
 * copies destroy themselves. Start prepares an ad and MostrarIntersticial shows it, and both are
 * skipped once ads are turned off.
 */
using UnityEngine;

public class Publicidad : MonoBehaviour
{

    public static Publicidad publicidad;

    private void Awake()
    {

        if (publicidad == null)
        {
            publicidad = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (publicidad != this)
        {
            // A copy created by loading another scene removes itself, so Start and the ad
            // preparation run only on the kept instance.
            Destroy(gameObject);
        }

    }

    private void Start()
    {
        if (Destivada())
        {
            return;
        }

        string[] deviceIds = { "YOUR_TEST_DEVICE_ID" };
        EasyGoogleMobileAds.GetInterstitialManager().SetTestDevices(true, deviceIds);
        EasyGoogleMobileAds.GetInterstitialManager().PrepareInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
    }

    public void MostrarIntersticial()
    {
        if (Destivada())
        {
            return;
        }

        EasyGoogleMobileAds.GetInterstitialManager().ShowInterstitial();
    }

    /// <summary>
    /// Only a saved "p" of 1 turns ads off; EliminarAnuncios writes that value after the purchase.
    /// </summary>
    private bool Destivada()
    {
        return CentroDeDatos.CargarInt("p") == 1 ? true : false;
    }
}
