/*
 * Zooms a camera on handheld devices by subtracting the two-finger spread delta from its field of
 * view each frame, so spreading fingers narrows the view, within minFov to maxfov.
 */
using UnityEngine;

[RequireComponent(typeof(Jinput_touch))]
public class JInput_zoom : MonoBehaviour {
	
	public Camera camera;
	Jinput_touch input;
	public float minFov = 10.0f;
	public float maxfov = 100.0f;
	public float speed = 0.05f;
	
	float fov;

	void Start()
	{
		if(SystemInfo.deviceType != DeviceType.Handheld)
		{
			enabled = false;
		}

		input = GetComponent<Jinput_touch>();
		fov = camera.fieldOfView;
	}

	void LateUpdate()
	{
		fov -= input.deltaDistacne_forTwoTouch * speed;
		fov = Mathf.Clamp(fov, minFov, maxfov);		
		
		camera.fieldOfView = fov;	
	}
}
