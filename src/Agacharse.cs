/*
 * On pointer press, calls agacharse(false) and shows iconos[0] when it returns true, else
 * iconos[1].
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Agacharse : MonoBehaviour,IPointerDownHandler
{
    public Sprite[] iconos;
    public void OnPointerDown(PointerEventData eventData)
    {
        Controlador.controlador.imagenSuperiorIzquierda.sprite = Controlador.controlador.agacharse(false) ? iconos[0] : iconos[1];
    }


}
