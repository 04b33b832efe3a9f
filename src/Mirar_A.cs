using System.Collections;
using UnityEngine;

public class Mirar_A : MonoBehaviour
{
    public enum Tipo { Estatico, Suave }
    public enum Eje { X, Y, Z, Todos }

    private FP_CameraLook look;

    public Tipo tipo;

    public Transform objetivo;
    public Vector3 offset;
    public Eje eje = Eje.Todos;
    public float suavidad = 5f;

    private Camera camara;

    [HideInInspector]
    public bool activado;

    private void Awake()
    {
        // FindObjectOfType returns the first active FP_CameraLook and Camera found, and that one
        // is the one used.
        look = FindObjectOfType<FP_CameraLook>();
        camara = FindObjectOfType<Camera>();
    }

    private void Update()
    {
        if (tipo == Tipo.Estatico)
        {
            // Estatico ignores activado and never disables the look script.
            transform.LookAt(objetivo);
        }
        else if(tipo == Tipo.Suave)
        {
            if (activado)
            {
                switch (eje)
                {
                    case Eje.X:
                        float rotacionX = Quaternion.LookRotation(objetivo.position - transform.position).eulerAngles.x;
                        StartCoroutine(FloatLerp(rotacionX, 0.25f));
                        break;

                    case Eje.Y:
                        float rotacionY = Quaternion.LookRotation(objetivo.position - transform.position).eulerAngles.y;
                        StartCoroutine(FloatLerp(rotacionY, 0.25f));
                        break;

                    case Eje.Z:
                        float rotacionZ = Quaternion.LookRotation(objetivo.position - transform.position).eulerAngles.z;
                        StartCoroutine(FloatLerp(rotacionZ, 0.25f));
                        break;

                    case Eje.Todos:
                        Quaternion rotacion = Quaternion.LookRotation(objetivo.position - transform.position);
                        StartCoroutine(Lerp(rotacion, 0.25f));
                        StartCoroutine(CambiarField(25f, 0.5f, true));
                        break;
                }

                // activado is cleared in the same frame, so each request starts its coroutines
                // only once.
                look.enabled = false;
                activado = false;
            }
        }
    }

    private IEnumerator FloatLerp(float rotacionFinal, float tiempoLerp)
    {
        float tiempoInicial = Time.time;
        float tiempoFinal = tiempoInicial + tiempoLerp;

        while (Time.time < tiempoFinal)
        {
            // Fraction of tiempoLerp elapsed, going 0 to 1 over 0.25 s; each step turns the one axis
            // from its current angle, the short way round, so it closes faster than linearly.
            float tiempoTranscurrido = (Time.time - tiempoInicial) / tiempoLerp;

            if (eje == Eje.X)
                transform.eulerAngles = new Vector3(Mathf.LerpAngle(transform.eulerAngles.x, rotacionFinal, tiempoTranscurrido), transform.eulerAngles.y, transform.eulerAngles.z);
            if (eje == Eje.Y)
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, Mathf.LerpAngle(transform.eulerAngles.y, rotacionFinal, tiempoTranscurrido), transform.eulerAngles.z);
            if (eje == Eje.Z)
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.LerpAngle(transform.eulerAngles.z, rotacionFinal, tiempoTranscurrido));

            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator Lerp(Quaternion rotacionFinal, float tiempoLerp)
    {
        float tiempoInicial = Time.time;
        float tiempoFinal = tiempoInicial + tiempoLerp;

        while (Time.time < tiempoFinal)
        {
            float tiempoTranscurrido = (Time.time - tiempoInicial) / tiempoLerp;

            // Slerps from the current rotation at each step, so, as in FloatLerp, it closes faster
            // than the elapsed fraction alone.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacionFinal, tiempoTranscurrido);

            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator CambiarField(float valor, float tiempoLerp, bool activarSecundaria)
    {
        float tiempoInicial = Time.time;
        float tiempoFinal = tiempoInicial + tiempoLerp;
        // The starting field of view is captured once, so this lerp runs linearly from
        // fieldInicial to valor, unlike the rotation ones.
        float fieldInicial = camara.fieldOfView;

        while (true)
        {
            if (Time.time < tiempoFinal)
            {
                float tiempoTranscurrido = (Time.time - tiempoInicial) / tiempoLerp;

                camara.fieldOfView = Mathf.Lerp(fieldInicial, valor, tiempoTranscurrido);

                yield return new WaitForFixedUpdate();
            }
            else
            {
                // The exact target is set once time is up, since the last lerp step ends before
                // the fraction reaches 1.
                camara.fieldOfView = valor;

                // With activarSecundaria, the zoom to 25 over 0.5 s is followed by a return to 60
                // over 1 s; passing false there ends the chain after one step.
                if (activarSecundaria)
                    StartCoroutine(CambiarField(60f, 1f, false));

                yield break;
            }
        }
    }

}
