/*
 * Holds a multi-line text string edited in the inspector.
 */
using UnityEngine;

public class Informacion : MonoBehaviour
{
    [TextArea]
    public string informacion;

}
