using UnityEngine;

/// <summary>
/// The scene's interface panels. Only the ones a scene uses need to be assigned.
/// </summary>
public class UI_Canvas : MonoBehaviour
{
    public static UI_Canvas ui_canvas;

    [Header("Controles")]
    public GameObject joystick;
    public GameObject agacharse;
    public GameObject configuracion;

    [Header("Pantallas")]
    public GameObject parpado;
    public GameObject hora;
    public GameObject sangre;
    public GameObject sangreEstatica;
    public GameObject game_over;
    public GameObject desvanecer;
    public GameObject pantalla_negra;
    public GameObject cartel_fin;

    private void Awake()
    {
        ui_canvas = this;
    }

    /// <summary>
    /// Shows or hides the movement controls: the joystick and the crouch button.
    /// </summary>
    public void estado_ui_de_movimiento(bool estado)
    {
        joystick.SetActive(estado);
        agacharse.SetActive(estado);
    }
}
