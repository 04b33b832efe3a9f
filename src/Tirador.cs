/*
 * A handle for drawers, small doors and passages that opens only once. If it has a child, that
 * child's Elemento stays unusable until the handle opens. Opening plays the Abrir animation,
 * removes the handle's own action and plays a sound chosen by tipo.
 */
using UnityEngine;

public class Tirador : Elemento
{
    public enum Tipo
    {
        Cajon,
        Puerta,
        Pasadiso,
        Otro,
    }
    public Tipo tipo;

    private Animator animator;
    bool esta_abierto;

    Elemento objeto_guardado;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        // Falls back to a parent Animator when the handle sits on a separate object from the
        // animated part.
        if(animator == null)
        {
            animator = GetComponentInParent<Animator>();
        }
    }

    protected override void Start()
    {
        base.Start();
        asignar_accion(Accion.Agarrar, true);

        if (transform.childCount > 0)
        {
            // The first child must carry an Elemento, or the next line throws.
            objeto_guardado = transform.GetChild(0).GetComponent<Elemento>();
            objeto_guardado.asignar_accion(Accion.SinAccion, true);
        }
    }

    public override void accion_general()
    {
        if (!esta_abierto) 
        {
            abrir();
        }
    }

    void abrir()
    {
        if (objeto_guardado != null)
        {
            objeto_guardado.asignar_accion(Accion.Agarrar, true);
        }
        animator.Play("Abrir");
        esta_abierto = true;
        asignar_accion(Accion.SinAccion, true);
        // Otro plays no sound.
        switch (tipo)
        {
            case Tipo.Cajon:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_cajon, transform.position, 0.5f);
                break;
            case Tipo.Puerta:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.abrir_puerta_pequeña[Random.Range(0,Sonidos.sonidos.abrir_puerta_pequeña.Length)], transform.position, 0.4f);
                break;
            case Tipo.Pasadiso:
                AudioSource.PlayClipAtPoint(Sonidos.sonidos.arrastrar_mueble, transform.position, 0.15f);
                break;
        }
    }
}
