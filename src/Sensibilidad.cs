/*
 * Keeps a slider, the first-person camera's look sensitivity and the value saved under key "s" in
 * step; Awake must find both components before OnEnable uses them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sensibilidad : MonoBehaviour
{
    [HideInInspector] public Slider slider;
    private FP_CameraLook cameraLook;

    void Awake()
    {
        slider = GetComponent<Slider>();
        cameraLook = FindObjectOfType<FP_CameraLook>();
    }

    void OnEnable()
    {
        // A saved value of zero counts as no setting, so the camera's current sensitivity is shown
        // and saved instead.
        float sensibilidad = CentroDeDatos.CargarFloat("s");
        if(sensibilidad != 0)
        {
            slider.value = sensibilidad;
            cameraLook.LookSensitivity = sensibilidad;
        }
        else
        {
            slider.value = cameraLook.LookSensitivity;
            CentroDeDatos.GuardarFloat("s", cameraLook.LookSensitivity);
        }
    }

    /// <summary>
    /// Copies the slider value to the camera and saves it under the key that OnEnable reads.
    /// </summary>
    public void AsignarValor()
    {
        cameraLook.LookSensitivity = slider.value;
        CentroDeDatos.GuardarFloat("s", slider.value);
    }
}
