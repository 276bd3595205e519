/*
 * Pans a camera and its target together across the camera's view plane. Start picks the input
 * source once: middle-button mouse drag off handheld devices, or one- or two-finger touch drag on
 * them. LateUpdate runs after the Update of Jinput_mouse and Jinput_touch, reads the matching
 * decaying delta, scales it, and moves camera and target by the same offset, so their separation
 * stays fixed.
 */
using UnityEngine;

[RequireComponent(typeof(Jinput_touch))]
[RequireComponent(typeof(Jinput_mouse))]
public class JInput_panning : MonoBehaviour {
	
	enum Type
	{
		Mouse,
		OneTouch,
		TwoTouch
	}
	
	
	Type type;
	
	
	public Camera camera;
	public bool isTwoTouchPanning = false;
	public float xSpeed = 30.0f;
	public float ySpeed = 30.0f;
	public Vector2 minLimit = new Vector2(-70,-70);
	public Vector2 maxLimit = new Vector2(70,70);
	
	float x = 0.0f;
	float y = 0.0f;
	public Transform target;
	float distance;
	Vector3 inputDelta;
	
	void Start() 
	{
		// The choice is made only here, so changing isTwoTouchPanning after start has no effect.
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			if(isTwoTouchPanning == true)
			{
				type = Type.TwoTouch;
			}
			else
			{
				type = Type.OneTouch;
			}
		}
		else
		{
			type = Type.Mouse;
		}
	}

	void LateUpdate()
	{	
		// Scaling by camera-to-target distance and field of view speeds panning when far or zoomed
		// out; the mouse factor is far smaller than the touch one.
		float distance_forPan = Vector3.Distance(target.transform.position, camera.transform.position);
		
		switch (type)
		{
		case Type.Mouse:
			x = GetComponent<Jinput_mouse>().delta_forPanning.x * xSpeed * 0.000003f * camera.fieldOfView * distance_forPan;
			y = GetComponent<Jinput_mouse>().delta_forPanning.y * ySpeed * 0.000003f * camera.fieldOfView * distance_forPan;
			break;
		case Type.OneTouch:
			x = GetComponent<Jinput_touch>().deltaPos_forOneTouch.x * xSpeed*0.005f * camera.fieldOfView * distance_forPan;
			y = GetComponent<Jinput_touch>().deltaPos_forOneTouch.y * ySpeed*0.005f * camera.fieldOfView * distance_forPan; 
			break;
		case Type.TwoTouch:
			x = GetComponent<Jinput_touch>().deltaPos_forTwoTouch.x * xSpeed*0.005f * camera.fieldOfView * distance_forPan;
			y = GetComponent<Jinput_touch>().deltaPos_forTwoTouch.y * ySpeed*0.005f * camera.fieldOfView * distance_forPan; 
			break;
		default:
			break;
		}
		
		// The target takes the camera's facing, so both share one view direction.
		target.transform.forward = camera.transform.forward;
		
		// The offset is negated, so the scene follows the drag: a rightward delta moves the camera
		// left.
		camera.transform.position += -camera.transform.right * x - camera.transform.up * y;
		
		target.transform.position += -camera.transform.right * x - camera.transform.up * y;
	}
}
