/*
 * On Start, sets the object's local x to a chosen fraction of the view's half-width at its own
 * depth, plus a shift, so its place adapts to the screen's aspect ratio.
 */
using UnityEngine;

public class cameraGuiAllign : MonoBehaviour {
	
	public bool doHorisontal = false;
	public float horisontal = 0;
	
	public bool doVertical = false;
	public float vertical = 0;
	
	public float horisontalShift = 0;
	public float verticalShift = 0;
	
	public float camFOV = 30;
	
	// Use this for initialization
	void Start () {
		
		Vector3 newPos = transform.localPosition;
		
		float aspect = (Screen.width*1.0f)/(Screen.height*1.0f);
		
		if(doHorisontal)
		{
			// With camFOV 30, z 10, a 16:9 screen and horisontal 1: tan 15° × 10 ≈ 2.68, and ×
			// 1.78 ≈ 4.76 before the shift is added.
			float width = Mathf.Tan(camFOV*Mathf.Deg2Rad/2)*newPos.z;
			width = width*aspect;
			width = width*horisontal;
			width = width + horisontalShift;
			
			transform.localPosition = new Vector3(width, newPos.y, newPos.z);
		}
	}
}
