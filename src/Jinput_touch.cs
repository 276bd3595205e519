/*
 * Turns handheld touches into smoothed deltas for other components: one-finger drag into
 * deltaPos_forOneTouch, two-finger drag of the midpoint into deltaPos_forTwoTouch, and pinch into
 * deltaDistacne_forTwoTouch. The phase field records the mode seen last frame, so entering a mode
 * reseeds its lagging points at the current touches instead of jumping. Each delta is a current
 * value minus one easing toward it, so it fades once fingers stop, and deltas of inactive modes
 * ease to zero. Start disables the component off handheld devices.
 */
using UnityEngine;

public class Jinput_touch : MonoBehaviour {
	
	enum Phase
	{
		OneTouch,
		TwoTouch,
		Wating
	}
	
	Phase phase = Phase.Wating;
	/// <summary>
	/// These transforms serve as lag points for each finger and hold screen-pixel positions; they
	/// are dereferenced in two-touch mode, so they must be assigned.
	/// </summary>
	public Transform dummy_forTouch1;
	public Transform dummy_forTouch2;
	public float deltaPos_damping = 10.0f;
	public float deltaDistance_decreaseSpeed = 30.0f;
	
	public Vector2 deltaPos_forOneTouch;
	public Vector3 deltaPos_forTwoTouch;
	
	Vector3 touchPos1;
	Vector3 touchPos2;
	Vector3 touchPos_12middle;
	
	float distance_forTwoTouch_init;
	float distance_forTwoTouch;
	public float deltaDistacne_forTwoTouch;

	Vector2 lerpPos_forSingleTouch;
	
	bool isTouchBegan = false;

	void Start()
	{
		if(SystemInfo.deviceType != DeviceType.Handheld)
		{
			enabled = false;
		}
	}
	
	void Update() 
	{
		switch (Input.touchCount) 
        {
        case 1 :
			if(phase != Phase.OneTouch)
			{
				phase = Phase.OneTouch;
				
				// Seeding at the touch makes the first one-touch delta zero.
				lerpPos_forSingleTouch = Input.GetTouch(0).position;
			}
			
			lerpPos_forSingleTouch = Vector2.Lerp(lerpPos_forSingleTouch, Input.GetTouch(0).position, Time.deltaTime * deltaPos_damping);
            // The 0.01 factor shrinks pixel gaps to the small values callers multiply by their own
            // speeds.
            deltaPos_forOneTouch = (Input.GetTouch(0).position - lerpPos_forSingleTouch) * 0.01f;
            JDebug.Log(this, "one touch delta position : " + deltaPos_forOneTouch);
			
			if(deltaPos_forTwoTouch.magnitude > 0)
			{
				deltaPos_forTwoTouch = Vector3.Lerp(deltaPos_forTwoTouch, Vector3.zero, Time.deltaTime * deltaPos_damping);
			}
			if(deltaDistacne_forTwoTouch != 0)
			{
				deltaDistacne_forTwoTouch = Mathf.Lerp(deltaDistacne_forTwoTouch, 0, Time.deltaTime * deltaDistance_decreaseSpeed);
			}
            break;
        case 2:
            touchPos1 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
            touchPos2 = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 0);
			
			if(phase != Phase.TwoTouch)
			{
				phase = Phase.TwoTouch;
	
				// Setting the baseline to the current spread starts the pinch delta at zero.
				distance_forTwoTouch_init = Vector3.Distance(touchPos1, touchPos2);
				dummy_forTouch1.transform.position = touchPos1;
				dummy_forTouch2.transform.position = touchPos2;
			}	
			
			touchPos_12middle = GetMidPoint(touchPos1, touchPos2);
			
			dummy_forTouch1.transform.position = Vector3.Lerp(dummy_forTouch1.transform.position, touchPos1, Time.deltaTime*deltaPos_damping);
			dummy_forTouch2.transform.position = Vector3.Lerp(dummy_forTouch2.transform.position, touchPos2, Time.deltaTime*deltaPos_damping);
			
			deltaPos_forTwoTouch = (touchPos_12middle - GetMidPoint(dummy_forTouch1.transform.position, dummy_forTouch2.transform.position))*0.01f;
			distance_forTwoTouch = Vector3.Distance(touchPos1, touchPos2);
			// The baseline eases toward the current spread, so the pinch delta measures recent
			// change and fades while fingers hold still; with speed 30 at 60 frames per second the
			// baseline closes half the gap each frame.
			distance_forTwoTouch_init = Mathf.Lerp(distance_forTwoTouch_init, distance_forTwoTouch, Time.deltaTime*deltaDistance_decreaseSpeed);
			
			deltaDistacne_forTwoTouch = distance_forTwoTouch - distance_forTwoTouch_init ;
			
			if(deltaPos_forOneTouch.magnitude > 0)
			{
				deltaPos_forOneTouch = Vector2.Lerp(deltaPos_forOneTouch, Vector2.zero, Time.deltaTime * deltaPos_damping);
			}
            break;
		default :
			// Zero or three-plus touches end every mode and let all deltas decay.
			phase = Phase.Wating;
			
			if(deltaPos_forOneTouch.magnitude > 0)
			{
				deltaPos_forOneTouch = Vector2.Lerp(deltaPos_forOneTouch, Vector2.zero, Time.deltaTime * deltaPos_damping);
			}	
			if(deltaPos_forTwoTouch.magnitude > 0)
			{
				deltaPos_forTwoTouch = Vector3.Lerp(deltaPos_forTwoTouch, Vector3.zero, Time.deltaTime * deltaPos_damping);
			}
			if(deltaDistacne_forTwoTouch != 0)
			{
				deltaDistacne_forTwoTouch = Mathf.Lerp(deltaDistacne_forTwoTouch, 0, Time.deltaTime * deltaDistance_decreaseSpeed);
			}
			break;
		}
	}
	
	Vector3 GetMidPoint(Vector3 a, Vector3 b)
	{
		return a + ((b - a) * 0.5f);
	}
}
