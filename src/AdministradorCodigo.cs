using UnityEngine;

/// <summary>
/// Holds the code entered on the menu's code panel, handed to the game when it starts.
/// </summary>
public class AdministradorCodigo : MonoBehaviour
{
    public static AdministradorCodigo administradorCodigo;

    public string codigo;

    private void Awake()
    {
        administradorCodigo = this;
    }
}
