using UnityEngine;

/// <summary>
/// A mirror that offers Romper while a Martillo is held and it is intact. Breaking drops each
/// vidrios piece under gravity with a random spin, disables the box collider, sets ya_esta_roto and
/// plays a sound; CajaFuerte reads ya_esta_roto.
/// </summary>
public class Espejo : Elemento {

    public Rigidbody[] vidrios;

    /// <summary>
    /// Never assigned here, so accion_general skips it unless it is set elsewhere.
    /// </summary>
    AudioSource fuente_de_sonido;

	BoxCollider box_collider;

	bool es_rompible;

	[HideInInspector]
	public bool ya_esta_roto;

    protected override void Awake () {

        base.Awake();

		box_collider = GetComponent<BoxCollider>();

    }
    protected override void Start () {

        base.Start();
        
    }
    void Update () {

		if (Cartera.cartera.contiene<Martillo>() && !ya_esta_roto) {

			asignar_accion(Accion.Romper);

		} else {

			asignar_accion(Accion.SinAccion);

		}

	}
    public override void accion_general () {

        // Without this guard, a second call would spin the pieces again and replay the sound.
        if (ya_esta_roto)
            return;

        for (int i = 0; i < vidrios.Length; i++) {

            vidrios[i].isKinematic = false;
            vidrios[i].useGravity = true;

            // Spin on x and y is random in -1 to 1 rad/s, while z is fixed at -3.
            vidrios[i].angularVelocity = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f),-3);

        }

        if (fuente_de_sonido != null)
            fuente_de_sonido.Play();


        box_collider.enabled = false;
        ya_esta_roto = true;

        AudioSource.PlayClipAtPoint(Sonidos.sonidos.romper_vidrio, transform.position, 0.2f);

    }

}
