/*
 * Forwards a resolution value to the assigned TV effect's _resolution field.
 */
using UnityEngine;

public class TVCanvasControl : MonoBehaviour
{
    public TV_Effect _tv;

	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
	
	public void Resolution(float f)
    {
        _tv._resolution = f;
    }
}
