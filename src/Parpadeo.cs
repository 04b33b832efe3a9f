/*
 * Runs a blink overlay on the UI canvas through timed coroutines. At start it shows the overlay
 * and turns off movement UI. After a wait it hides the overlay and turns movement back on for both
 * the UI and the player.
 */
using System.Collections;
using UnityEngine;

public class Parpadeo : MonoBehaviour
{
    Jugador jugador;

    void Awake()
    {
        // Parpadeo1 later calls into this player, so one must exist when this runs.
        jugador = FindObjectOfType<Jugador>(); 
    }
    private void Start()
    {
        UI_Canvas.ui_canvas.parpado.SetActive(true); 
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(false);
        ActivarParpadeo(1);
    }
    public void ActivarParpadeo(int parpadeo)
    {
        // Any value other than 1 or 2 starts nothing.
        switch (parpadeo)
        {
            case 1:
                StartCoroutine(Parpadeo1()); 
                break;
            case 2:
                StartCoroutine(Parpadeo2()); 
                break;
        }
    }
    IEnumerator Parpadeo1()
    {
        yield return new WaitForSeconds(5.6667f); 
        UI_Canvas.ui_canvas.parpado.SetActive(false);
        yield return new WaitForSeconds(1);
        UI_Canvas.ui_canvas.estado_ui_de_movimiento(true); 
        jugador.movimiento_estado(true);
        transform.localPosition = Vector3.zero;
    }
    IEnumerator Parpadeo2()
    {
        // The overlay is turned on before playing, because an inactive object's Animator can't
        // run.
        UI_Canvas.ui_canvas.parpado.SetActive(true);
        UI_Canvas.ui_canvas.parpado.GetComponent<Animator>().Play("Parpado2");
        yield return new WaitForSeconds(5.33333f);
        UI_Canvas.ui_canvas.parpado.SetActive(false);
    }
}
