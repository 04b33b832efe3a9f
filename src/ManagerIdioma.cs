using UnityEngine;

/// <summary>
/// Keeps the chosen language index, saved under key "i".
/// </summary>
public class ManagerIdioma : MonoBehaviour
{
    public static ManagerIdioma managerIdioma;

    private void Awake()
    {
        managerIdioma = this;
    }

    public int ObtenerIdioma()
    {
        return CentroDeDatos.CargarInt("i");
    }

    public void EstablecerIdioma(int idioma)
    {
        CentroDeDatos.GuardarInt("i", idioma);
    }
}
