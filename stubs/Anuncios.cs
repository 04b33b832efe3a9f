// Stand-in for the Google ads plugin's missing types (GoogleMobileAds.Api) and for the
// interstitial manager EasyGoogleMobileAds. No ad network here: the manager records and logs what
// it is asked and shows no ad.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}

public static class EasyGoogleMobileAds
{
    static readonly InterstitialManager manager = new InterstitialManager();
    public static InterstitialManager GetInterstitialManager() => manager;
}

public class InterstitialManager
{
    public bool dispositivosDePrueba;
    public string unidadPreparada;
    public int mostrados;
    public bool personalizados;

    public void SetTestDevices(bool prueba, string[] dispositivos)
    {
        dispositivosDePrueba = prueba;
        Debug.Log("Anuncios: dispositivos de prueba " + string.Join(",", dispositivos));
    }

    public void PrepareInterstitial(string unidad)
    {
        unidadPreparada = unidad;
        Debug.Log("Anuncios: intersticial preparado " + unidad);
    }

    public void ShowInterstitial()
    {
        mostrados++;
        Debug.Log("Anuncios: intersticial pedido (" + mostrados + ")");
    }

    public void AnunciosPersonalizados(bool si)
    {
        personalizados = si;
        Debug.Log("Anuncios: personalizados " + (si ? "si" : "no"));
    }
}
