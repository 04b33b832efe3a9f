using UnityEngine;
using UnityEngine.EventSystems;

public class Agacharse : MonoBehaviour,IPointerDownHandler
{
    public Sprite[] iconos;
    public void OnPointerDown(PointerEventData eventData)
    {
        bool b = Controlador.controlador.agacharse(false);
        // A true result from agacharse shows iconos[0]; false shows iconos[1].
        Controlador.controlador.imagenSuperiorIzquierda.sprite = (b ? iconos[0] : iconos[1]);
    }


}
