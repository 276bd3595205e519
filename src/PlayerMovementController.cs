/*
 * Steers a physics-driven swimming object with two on-screen joysticks and drives its camera.
 * Awake finds the joysticks, the child model and the camera, and Start sets a speed cap before
 * launching an endless physics coroutine. Update turns the left stick into heading and model roll,
 * and LateUpdate either orbits the camera with the right stick or places it behind the body. Accel
 * and Decel swap between two coroutines that raise speed by spending stamina and then ease it back
 * to the base speed.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovementController : MonoBehaviour {
	MultiTouchJoystic leftJoystic;
	MultiTouchJoystic rightJoystic;
	Transform root_sharkObj;
	Camera cam;
	BasicStat stat;
	
	public Animation ani;

	[HideInInspector] public float currentSpeed;
	[HideInInspector] public float currentStamina;

	float currentForceForward;
	float maxSpeed;

	Vector3 lerpedInput;
	Vector3 lerpedInputForCameraControl;
	Vector3 lastInput;
	Vector3 finalInput;

	float xAxis;
	float yAxis;

	float tempVelY;
	Vector3 tempCamPos;
	Vector3 tempCamAngle;

	Quaternion camRot;

	bool isAccel;

	public bool isAlive = true;

	void Awake () {
		leftJoystic = GameObject.Find("joystick_touch_left").GetComponent<MultiTouchJoystic>();
		rightJoystic = GameObject.Find("joystick_touch_right").GetComponent<MultiTouchJoystic>();

		root_sharkObj = transform.FindChild("root_sharkObj").transform;
		
		cam = transform.FindChild("cam_forPlayer").camera;

		stat = GetComponent<BasicStat>();
	}

	// Use this for initialization
	void Start () {
		// The cap is twice the base speed, so a base of 100 lets IEnum_accel climb to 200.
		maxSpeed = stat.speed * 2f;
		currentSpeed = stat.speed;
		currentStamina = stat.stamina;

		StartCoroutine("IEnum_control");
	}

	IEnumerator IEnum_control () {
		while(true) {
			if (isAlive) {
				// Being below y = 0 counts as underwater, where drag is high and a constant upward
				// push is applied.
				if (transform.position.y < 0f) {
					currentForceForward = currentSpeed * stat.mass;

					rigidbody.AddForce(transform.forward * Time.deltaTime * currentForceForward);
					rigidbody.AddForce(Vector3.up * Time.deltaTime * stat.mass * 500f);
					rigidbody.drag = 5f;
					
					tempVelY = rigidbody.velocity.y;
				}
				else{
					rigidbody.drag = 0.1f;
				}
			}
			else {
				// After death the swim animation freezes and the upward push doubles to 1000 per
				// unit of mass.
				ani["Quick Swim"].speed = 0f;
				if (transform.position.y < 0f) {
					rigidbody.drag = 5f;
					rigidbody.AddForce(Vector3.up * Time.deltaTime * stat.mass * 1000f);
				}
				else{
					rigidbody.drag = 0.1f;
				}
			}
			
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isAlive) {
			if(leftJoystic.inputPower > 0f){
				// The roll input eases in at rate 5 and the camera input at rate 3, so the camera
				// trails the model.
				lerpedInput = Vector3.Lerp( lerpedInput, lastInput + new Vector3(leftJoystic.input.x, leftJoystic.input.y, 0f) * 0.02f , Time.deltaTime * 5f);	
				lerpedInputForCameraControl = Vector3.Lerp( lerpedInputForCameraControl, lastInput + new Vector3(leftJoystic.input.x, leftJoystic.input.y, 0f) * 0.02f , Time.deltaTime * 3f);	
			}
			else{
				lerpedInput = Vector3.Lerp( lerpedInput, Vector3.zero, Time.deltaTime * 2f);
				lerpedInputForCameraControl = Vector3.Lerp( lerpedInputForCameraControl, Vector3.zero, Time.deltaTime * 2f);
				
				// On release, lastInput follows the decaying value so the next press starts from
				// it.
				lastInput = lerpedInput;
			}
	
			// This accumulates with no limit, so the heading keeps turning while the stick is
			// held, scaled by dex.
			finalInput +=  new Vector3(leftJoystic.input.x, leftJoystic.input.y, 0f) * Time.deltaTime * stat.dex * 0.02f;
			
			transform.eulerAngles = new Vector3( -finalInput.y * 0.6f, finalInput.x, 0f);

			root_sharkObj.localEulerAngles = new Vector3(0f, 0f, -lerpedInput.x * 10f);

			// With a base of 100 and a current speed of 150, the ratio is 0.5 and the animation
			// plays at 1.5x.
			float speedRatio = (currentSpeed - stat.speed) / stat.speed;
			
			ani["Quick Swim"].speed = speedRatio + 1f;
			
			// Stamina refills at 3 per second only while not accelerating and may overshoot the
			// cap by one frame's gain.
			if (isAccel == false) {
				if (currentStamina < stat.stamina) {
					currentStamina += Time.deltaTime * 3f;
				}
			}
		}
		else {
			root_sharkObj.localRotation = Quaternion.Lerp (root_sharkObj.localRotation, Quaternion.Euler(0f, 0f, 180f), Time.deltaTime * 1f);
		}
	}
	
	void LateUpdate () {
		if (rightJoystic.isDynamicJoysticPressed) {
			xAxis += rightJoystic.inputDelta.x * 7f;
			yAxis -= rightJoystic.inputDelta.y * 7f;
			
			camRot = Quaternion.Lerp( camRot, Quaternion.Euler(yAxis, xAxis, 0f), Time.deltaTime * 10f);
			
			cam.transform.localRotation = camRot;
			// tempCamPos holds the last follow position from the else branch, rotated here to
			// orbit.
			cam.transform.localPosition = camRot * tempCamPos;
		}
		else {
			cam.transform.localEulerAngles = Vector3.zero;
			
			camRot = Quaternion.identity;

			cam.transform.localPosition = new Vector3(0f + lerpedInputForCameraControl.x * 1f, 1.6f + lerpedInputForCameraControl.y * 0.5f, -6);
			
			tempCamPos = cam.transform.localPosition;
			
			// Reset so the next drag starts from the follow view.
			xAxis = 0f;
			yAxis = 0f;
		}
	}
	
	public void Accel () {
		if (currentStamina > 0f) {
			isAccel = true;

			// Stopping both first keeps only one speed coroutine running.
			StopCoroutine("IEnum_accel");
			StopCoroutine("IEnum_decel");
		
			StartCoroutine("IEnum_accel");
		}
	}
	
	IEnumerator IEnum_accel () {
		while(true) {
			if (currentStamina > 0f) {
				// Speed rises 3000 per second while stamina drains 6 per second.
				currentSpeed += Time.deltaTime * 3000f;
				currentSpeed = Mathf.Min(currentSpeed, maxSpeed );
				
				currentStamina -= Time.deltaTime * 6f;
				
				cam.fieldOfView = Mathf.Lerp( cam.fieldOfView, 90f, Time.deltaTime * 3f);
			}
			else {
				Decel();
				break;
			}
			
			yield return null;
		}
	}
	
	public void Decel () {
		isAccel = false;

		StopCoroutine("IEnum_accel");
		StopCoroutine("IEnum_decel");
		
		StartCoroutine("IEnum_decel");
	}
	
	IEnumerator IEnum_decel () {
		while (currentSpeed > stat.speed) {
			// Speed falls at 1500 per second, half the rise rate, and the loop ends at base speed.
			currentSpeed = Mathf.Max( currentSpeed - Time.deltaTime * 1500f, stat.speed);
			cam.fieldOfView = Mathf.Lerp( cam.fieldOfView, 60f, Time.deltaTime * 1f);
			yield return null;
		}
	}
}
