/*
 * Loads the current language index from ManagerIdioma into the dropdown at start and writes the
 * dropdown's value back when CambiarIdioma runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class IdiomaSeleccion : MonoBehaviour
{
    private Dropdown dropdown;

    private void Start()
    {
        dropdown = GetComponent<Dropdown>();
        dropdown.value = ManagerIdioma.managerIdioma.ObtenerIdioma();
    }

    public void CambiarIdioma()
    {
        ManagerIdioma.managerIdioma.EstablecerIdioma(dropdown.value);
    }
}
