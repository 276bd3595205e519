/*
 * Rotates this object from the smoothed left-button drag delta of a Jinput_mouse, with pitch and
 * yaw clamped and roll held at zero, and forwards left-button press and release to another object
 * by SendMessage.
 */
using UnityEngine;

[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]
public class JInput_lookAround : MonoBehaviour 
{
	public Camera camera;
	public GameObject obj_forSendMessage;
	public string method_forMouseDown;
	public string method_forMouseUp;
	public Vector2 clampInDegreesMax = new Vector2(120,40);
	public Vector2 clampInDegreesMin = new Vector2(-120,-60);
	public Vector2 sensitivity = new Vector2(10,5);
	
	public Jinput_mouse mouseDelta;
	
	float angleX;
	float angleY;
	
	void Update()
	{	
		if(Input.GetMouseButtonDown(0) && method_forMouseDown != string.Empty)
		{
			obj_forSendMessage.SendMessage(method_forMouseDown);
		}
		if(Input.GetMouseButtonUp(0))
		{
			obj_forSendMessage.SendMessage(method_forMouseUp);
		}
		
		// Angles accumulate, so turning coasts while the delta decays, and scaling by field of
		// view slows turning when zoomed in: with sensitivity.y 5 and field of view 60, a delta.y
		// of 0.1 lowers angleX by 0.6 degrees.
		angleX = angleX + -mouseDelta.delta_forMouseButton1.y * sensitivity.y * camera.fieldOfView*0.02f;
		// The limits are negated and swapped because the vertical delta is negated, so the
		// defaults allow pitch from -40 to 60.
		angleX = Mathf.Clamp(angleX, -clampInDegreesMax.y, -clampInDegreesMin.y);
		
		angleY = angleY + mouseDelta.delta_forMouseButton1.x*sensitivity.x * camera.fieldOfView*0.02f;
		angleY = Mathf.Clamp (angleY, clampInDegreesMin.x, clampInDegreesMax.x);

		transform.eulerAngles = new Vector3(angleX, angleY, 0);	
	}
}
