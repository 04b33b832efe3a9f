/*
 * In play and edit mode, each frame turns toward objetivo by the fraction suavidad of the
 * remaining angle.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Mirar : MonoBehaviour
{
    public Transform objetivo;
    public float suavidad;

    private void Update ()
    {
        Vector3 dir = objetivo.position - transform.position;
        Quaternion lookRot = Quaternion.LookRotation(dir);

        transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, suavidad);
	}
}
