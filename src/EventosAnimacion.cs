/*
 * Turns off the assigned Animator, or sets the shared material's color to the entry of colores at
 * the given index.
 */
using UnityEngine;

public class EventosAnimacion : MonoBehaviour
{
    public Animator animator;
    [Header("Material")]
    public Material material;
    public Color[] colores;

    public void desactivar_animator()
    {
        animator.enabled = false;
    }

    public void cambiar_color_material(int index)
    {
        material.color = colores[index];
    }

}
